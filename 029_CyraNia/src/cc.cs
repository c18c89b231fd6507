/*
 * Defines a short-valued matrix component and a grid that stores a pair of cell arrays at grid,
 * row, column or single-cell level. Matrix keeps a flat short array plus a column count, and a
 * factory picks RowMatrix or ColumnMatrix from the source. ConfiguredGrid's constructor assigns
 * values either from a ComponentPresence token string or, when that is absent, from per-cell kind
 * codes reported by the GridSource. It then makes sure a grid-wide value exists and checks or
 * overwrites each cell against the source's per-cell Y flag. Every value comes from ParseCells,
 * which accepts only "Y" or "Default".
 */
using System;
using System.Drawing.Imaging;
using System.Text;

/// <summary>
/// Values is sized by length, which is also passed to the base; Columns is stored separately and
/// never checked against length.
/// </summary>
internal abstract class Matrix : ComponentBase 
{
	protected internal int Columns;
	protected internal short[] Values;

	protected internal Matrix ( int length, int columns ) : base( null, length )
	{
		Values = new short[length];
		Columns = columns; 
	}

	/// <summary>
	/// Same as the sourceless constructor; the order of the two field assignments does not matter.
	/// </summary>
	protected internal Matrix( GradientSource source, int length, int columns  ) : base( source, length )
	{
		Columns = columns;
		Values = new short[length];
	}

	public override String ToString()
	{
		StringBuilder builder = new StringBuilder((@"["));
		builder.Append("sets = " + Columns); 
		builder.Append("wsets = " + Columns); 
			return builder.Append(']').ToString();

	}

	/// <summary>
	/// Prints the first usj entries of Values in rows of ten, then a tail row. For usj = 23 it
	/// writes two full rows (indices 0 to 19) and a tail of three (20 to 22). Values must hold at
	/// least usj entries, or indexing throws.
	/// </summary>
	public virtual String ToGridString()
	{
		int start;
		StringBuilder builder = new StringBuilder((@"\nwidth = " + 
			ComponentBase.ush));
		builder.Append((@"wsets = " + Columns + ComponentBase.ush));
		int row = 0;
		int col;
	
		// row keeps its final value of usj / 10 after this loop, so the tail header and tail
		// indices continue from the last full row.
		for ( ; row < usj / 10; row++)
		{
			builder.Append((@"wvalues[") + (start = 10 * row) + (@"]  :\n"));
			for (col = 0; col < 10; col++)
			{
				builder.Append(Values[10 * row + col]).Append(' ');

			}
			builder.Append(ComponentBase.ush);
		}
		builder.Append((@"wvalues[") + (start = 10 * row) + (@"]  :\n"));
		for (col = 0; col < usj % 10; col++)
		{
			builder.Append(Values[10 * row + col] + (@", "));
		}

		builder.Append(ComponentBase.ush + ComponentBase.ush);
		return builder.ToString();
	}

	/// <summary>
	/// An eho of 1 gives a RowMatrix; any other value gives a ColumnMatrix.
	/// </summary>
	public static Matrix Create( GradientSource source, int length, int columns ) 
	{
		if (source.eho == 1)
			return new RowMatrix(source, length, columns);
		return new ColumnMatrix(source, length, columns);
	}

	public short GetValue ( int index ) 
	{
		return Values[index];
	}	
}


internal sealed class ConfiguredGrid : CellGrid
{
	public ConfiguredGrid ( int rows, int columns, byte kind, GridSource source, FeatureSwitches switches ) : base ( rows, columns, kind ) 
	{
		switches.__n3d83f127184ab7a0e7ae5e6f('F', FeatureSwitches.tgr(Cell2.urs()));

		string presence = switches.__n3d83f127184ab7a0e7ae5e6f((@"ComponentPresence"));
		// strict stays true only when a ComponentPresence string exists; it decides later whether
		// a mismatch throws or is overwritten.
		bool strict = true;
		if ((presence == null)) 
		{ 
			strict = false;
			// With ReportDefaults on and no presence string, only a grid-wide Y value is set and
			// the constructor returns early, skipping the final per-cell check.
			if (switches.__n724c1a7248b862491dba3a13((@"ReportDefaults"))) 
			{
				__n0ce5366945eaa0935fc2ddaf(ParseCells((@"Y"))); 
				return;
			}
			// Walks every cell backward; the source's kind code picks the level the value is
			// stored at (0 grid, 1 column, 2 row, 3 cell). The code is also recorded in ses, and
			// each level is filled only once, from the source's Y flag for that level.
			for (int row = rows - 1; row >= 0; row--) 
			{
				for (int col = columns - 1; col >= 0; col--)
				{
					switch (source.__n0ce5366945eaa0935fc2ddaf(row, col))
					{

						case 0:
						{
							if (__n0ce5366945eaa0935fc2ddaf() == null)
							{ 
								if (switches.__n724c1a7248b862491dba3a13((@"ReportDefaults"))) 
								{
									__n0ce5366945eaa0935fc2ddaf(ParseCells((@"Y"))); 
								} 

								if (((string)(source.__n0ce5366945eaa0935fc2ddaf())).Equals((@"Y"))) 
								{ 
									__n0ce5366945eaa0935fc2ddaf(ParseCells((@"Y"))); 
								} 

								else 
								{ 
									__n0ce5366945eaa0935fc2ddaf(ParseCells((@"Default"))); 
								}
							}
							ses[row][col] = 0;
							continue;
						}

						case 1:
						{
							if (!__n0ce5366945eaa0935fc2ddaf(col))
							{ 
								if (((string)(source.__n0ce5366945eaa0935fc2ddaf(col))).Equals((@"Y"))) 
								{ 
									__n0ce5366945eaa0935fc2ddaf(col, ParseCells((@"Y"))); 
								} 

								else 
								{ 
									__n0ce5366945eaa0935fc2ddaf(col, ParseCells((@"Default"))); 
								}
							}
							ses[row][col] = 1;
							continue;
						}

						case 2:
						{
							if (!__nab1de1f479aaa679de304780( row ))
							{ 
								if (((string)(source.__nab1de1f479aaa679de304780( row ))).Equals((@"Y"))) 
								{ 
									__nab1de1f479aaa679de304780(row, (object)ParseCells((@"Y"))); 
								} 

								else 
								{ 
									__nab1de1f479aaa679de304780(row, (object)ParseCells((@"Default"))); 
								}
							}
							ses[row][col] = 2;
							continue;
						}

						case 3:
						{
							if (!__n0ce5366945eaa0935fc2ddaf(row, col))
							{ 
								if (((string)(source.__n0ce5366945eaa0935fc2ddaf(row, col))).Equals((@"Y"))) 
								{ 
									__n0ce5366945eaa0935fc2ddaf(row, col, ParseCells((@"Y"))); 
								} 

								else 
								{ 
									__n0ce5366945eaa0935fc2ddaf(row, col, ParseCells((@"Default"))); 
								}
							}
							ses[row][col] = 3;
							continue;
						}
					}
					// Reached only when the kind code is not 0 to 3, because every case ends in
					// continue.
					throw new ArgumentException((@"Oh no"));
				}

			}
			// Skips the token parser and goes straight to the grid-wide check.
			goto fallback;
		}
		// mode records which masks are pending: 0 none, 1 columns only, 2 rows only, 3 both. For
		// example, a T token then a C token moves mode from 0 to 2 to 3, so the next W applies
		// only where both masks are true.
		ArrayConverter.CharScanner scanner = new ArrayConverter.CharScanner(presence);
		byte mode = 0;
		bool[] rowMask = null;
		bool[] columnMask = null;
		while (scanner.zqu())
		{
			string token = scanner.NextToken();
			switch (token[0])
			{

				case 'T':
				case 't':
				{
					// The mask is built with seq, the row bound also used by ToString; the C
					// branch uses ser, the column bound.
					rowMask = CellGrid.sey(token, seq);
					if (mode == 1)
					{
						mode = 3;
					}

					else
					{
						mode = 2;
					}
					break;
				}


				case 'C':
				case 'c':
				{
					columnMask = CellGrid.sey(token, ser);
					if (mode == 2)
					{
						mode = 3;
					}

					else
					{
						mode = 1;
					}
					break;
				}


				case 'W':
				case 'w':
				{
					// The text after the leading letter is the value; Default is rejected while
					// ReportDefaults is on.
					string value = token.Substring(1).Trim();
					if ( switches.__n724c1a7248b862491dba3a13((@"ReportDefaults")) &&
						value.ToUpper().Equals((@"Default").ToUpper()))
					{
						throw new ArgumentException(
							(@"Cannot use 'Default' when building specialized tests"));
					}

					Cell2[][] cells = ParseCells(value);

					if (mode == 0)
					{
						__n0ce5366945eaa0935fc2ddaf(cells);
					}

					else if (mode == 2)
					{
						for (int rowIndex = rowMask.Length - 1; rowIndex >= 0; rowIndex--)
						{
							if (rowMask[rowIndex])
							{
								__nab1de1f479aaa679de304780(rowIndex, cells);
							}
						}
					}

					else if (mode == 1)
					{
						for (int colIndex = columnMask.Length - 1; colIndex >= 0; colIndex--)
						{
							if (columnMask[colIndex])
							{
								__n0ce5366945eaa0935fc2ddaf(colIndex , cells);
							}
						}
					}

					else
					{
						for (int rowIndex = rowMask.Length - 1; rowIndex >= 0; rowIndex--)
						{
							for (int colIndex = columnMask.Length - 1; colIndex >= 0; colIndex--)
							{
								if (rowMask[rowIndex] && columnMask[colIndex])
								{
									__n0ce5366945eaa0935fc2ddaf(rowIndex, colIndex, cells);
								}
							}
						}
					}
					// Masks and mode reset after each W, so one T or C prefix applies to exactly
					// one value.
					mode = 0;
					rowMask = null;
					columnMask = null;
					break;
				}


				default:
				{
					throw new ArgumentException((@"invalid line " + token));
				}

			}
		}


		// If no grid-wide value was set, one is still required. With any cell of kind 0 it comes
		// from the source's grid Y flag; otherwise the value at (0,0) is promoted to grid-wide.
		fallback:
		if (__n0ce5366945eaa0935fc2ddaf() == null)
		{
			int unsetCount = 0;
			for (int row = rows - 1; row >= 0; row--)
			{
				for (int col = columns - 1; col >= 0; col--)
				{
					if (ses[row][col] == 0)
					{
						unsetCount++;
					}
				}
			}

			if (unsetCount > 0)
			{ 
				if (((string)(source.__n0ce5366945eaa0935fc2ddaf())).Equals((@"Y"))) 
				{ 
					__n0ce5366945eaa0935fc2ddaf(ParseCells((@"Y"))); 
				} 

				else 
				{ 
					__n0ce5366945eaa0935fc2ddaf(ParseCells((@"Default"))); 
				}
			}

			else
			{
				__n0ce5366945eaa0935fc2ddaf(__n0ce5366945eaa0935fc2ddaf(0, 0));
				// After promotion, the entries that supplied (0,0) are cleared: for a row value,
				// the kind-2 cells of row 0 and sew[0]; for a column value, the kind-1 cells of
				// column 0 and sev[0]; for a cell value, only (0,0) itself.
				switch (ses[0][0])
				{

					case 2:
					{
						for (int col = columns - 1; col >= 0; col--)
						{
							if (ses[0][col] == 2)
							{
								ses[0][col] = 0;
							}
						}
						sew[0] = null;
						break;
					}


					case 1:
					{
						for (int row = rows - 1; row >= 0; row--)
						{
							if (ses[row][0] == 1)
							{
								ses[row][0] = 0;
							}
						}
						sev[0] = null;
						break;
					}


					case 3:
					{
						ses[0][0] = 0;
						sex[@"Default"] = null;
						break;
					}

				}
			}

		}

		// Final pass: a cell flagged Y by the source must not satisfy IsCellEmpty, and an
		// unflagged cell must not fail it. Without a presence string a mismatch is replaced with Y
		// or Default; with one it throws.
		for (int row = rows - 1; row >= 0; row--) 
		{
			for (int col = columns - 1; col >= 0; col--)
			{
				if (((string)(source.__n0ce5366945eaa0935fc2ddaf(row, col))).Equals((@"Y"))) 
				{

					if (!IsCellEmpty(row, col))
					{
						if (!strict)
						{
							__n0ce5366945eaa0935fc2ddaf(row,
								col, ParseCells((@"Y")));
						}

						else
						{
							throw new ArgumentException((@"Y was specified for values at (") + 
								row.ToString() 
								+ (@",") + col.ToString()
								+ (@") but parameters inconsisitent with this"));
						}
					}
				}


				else if ( IsCellEmpty(row, col))
				{
					if (!strict)
					{
						__n0ce5366945eaa0935fc2ddaf(row, 
							col, ParseCells((@"Default")));
					}

					else
					{
						throw new ArgumentException((@"N was specified for values at (") +
							row.ToString() 
							+ (@",") + col.ToString()
							+ (@") but parameters requires Y"));
					}
				}
			}
		}
	}

	
	
	/// <summary>
	/// Always returns a new two-row array with one cell per row, so no two grid entries share
	/// cells. Matching ignores case, and any text other than Y or Default throws.
	/// </summary>
	private Cell2[][] ParseCells ( string text ) 
	{
		Cell2[][] cells = new Cell2[2][];
		for (int index = 0; index < 2; index++)
		{
			cells[index] = new Cell2[1];
		}

		if (text.ToUpper().Equals((@"Y").ToUpper()))
		{
			cells[0][0] = new ActiveCell();
			cells[1][0] = new ActiveCell();
			return cells;
		}

		if (text.ToUpper().Equals((@"Default").ToUpper()))
		{
			cells[0][0] = new InactiveCell();
			cells[1][0] = new InactiveCell();
			return cells;
		}

		throw new ArgumentException( 
			(@"ValueList: expected 'Y' or 'Default' got ") + text);
	}

	/// <summary>
	/// Assumes the stored value is a Cell2[][] and reads the first primary cell.
	/// </summary>
	public int GetSingleValue( int row, int column )
	{
		return ((Cell2[][])__nab1de1f479aaa679de304780( 
			row, column ))[0][0].__na2012386ac032d971405723b();
	}

	public Cell2[] GetPrimaryCells( int row, int column )
	{
		return ((Cell2[][])__nab1de1f479aaa679de304780( 
			row, column ))[0];
	}

	public Cell2[] GetSecondaryCells( int row, int column )
	{
		return ((Cell2[][])__nab1de1f479aaa679de304780( 
			row, column ))[1];
	}

	/// <summary>
	/// Lists every cell in row-major order, with the primary cells under C and the secondary cells
	/// under W.
	/// </summary>
	public override String ToString()
	{
		String text = String.Empty;
		text = text + (@"\ncompSet[" + seq.ToString() + 
			(@"][") + ser.ToString() + (@"] =\n\t"));
		for (int row = 0; row < seq; row++)
		{
			for (int col = 0; col < ser; col++)
			{
				Cell2[][] cells = ((Cell2[][])__nab1de1f479aaa679de304780(
					row, col));
				text = text + (@"[")
					+ row.ToString()
					+ (@"][") + col.ToString()
					+ (@"] = [\n\tW: ");
				text += (@"\n\tC:");
				for (int index = 0; index < cells[0].Length; index++)
				{
					text = text + (@" ") + cells[0][index];
				}

				text += (@"\n\tW:");
				for (int index = 0; index < cells[1].Length; index++)
				{
					text = text + (@" ") + cells[1][index];
				}

				text += (@"\n]\n");
			}
		}

		return text;
	}

	/// <summary>
	/// Pairs primary[i] with secondary[i] and returns false at the first index where either fails
	/// the check. It returns true when all pass, including when primary is empty. secondary must be
	/// at least as long as primary; ParseCells makes both length one.
	/// </summary>
	public bool IsCellEmpty( int row, int column )
	{
		Cell2[] primary = GetPrimaryCells( row, column );
		Cell2[] secondary = GetSecondaryCells( row, column );
		for (int index = primary.Length - 1; index >= 0; index--)
		{
			if (!primary[index].__n68b51d55a1ed7d151be257e1() || !secondary[index].__n68b51d55a1ed7d151be257e1())
			{
				return false;
			}
		}

		return true;
	}

}
