/*
 * Two filter handlers driven through the FilterBase callbacks by a shared context.
 * TextInputHandler appends every incoming character to a buffer. When FinishPage runs with a
 * non-empty buffer, it passes the text either to the context's arguments object or, when there is
 * none, to the writer as a LinkItem, choosing the call by which of three string-table names ID
 * matches. SequenceHandler builds a BindingRunner and its entries from token heads. It counts
 * nesting through CanLoad and FinishPage, and stores and writes the runner when that count falls
 * back to zero.
 */
using System;

	//--------------------------------------------
	internal sealed class TextInputHandler : FilterBase
	{
		/// <summary>
		/// Holds the name given at construction or by SetCommandName, but any token replaces it;
		/// FinishPage compares it against three string-table entries to pick a target.
		/// </summary>
		private string ID=string.Empty;
		/// <summary>
		/// Characters collected by ProcessCharacter since the last ResetState.
		/// </summary>
		private string Peger=string.Empty;
		//-------------------------------------------
		public TextInputHandler():base(null)
		{
		}
		/// <summary>
		/// The buffer is cleared before the name is set, so a new handler starts with no leftover
		/// text.
		/// </summary>
		public TextInputHandler(Context2 ctx,string attName):base(ctx)
		{
			ResetState();
			ID=attName;
		}
		//-------------------------------------------
		public override void SetContext(Context2 ctx)
		{
			context = ctx;
			// Switching context drops any text buffered under the previous context.
			ResetState();
		}
		public void SetCommandName(string attName)
		{
			ID=attName;
		}
		//------------------------------
		public override bool CanLoad()
		{
			return true;
		}
		public override bool CanSave()
		{
			return true;
		}
		//----------------------
		public override bool FinishPage()
		{
			// With an empty buffer nothing is delivered and nothing is reset.
			if(Peger.Length>0)
			{
				// The arguments object takes priority: when present, the text goes to the setter
				// matching ID and nothing reaches the writer.
				Arguments args=context.GetArguments();
				if(args!=null)
				{
					if(ID.Equals(StringTable.Get(-1510210014)))
					{
						args.DisplayImageLayerName(Peger);
					}
					if(ID.Equals(StringTable.Get(-1510205813)))
					{
						args.SetImageWidth(Peger);
					}
					if(ID.Equals(StringTable.Get(-1510210047)))
					{
						args.SetImageHeight(Peger);
					}
				}else
				{
					// Without arguments the text becomes a LinkItem built from ID and the buffer,
					// appended to the current section; an ID matching none of the three names
					// drops the text.
					TextWriter2 writer=context.GetWriter();
					if(writer!=null)
					{
						if(ID.Equals(StringTable.Get(-1510210014)))
						{
							TextSourceBase source=new TextSourceBase(ID,Peger);
							writer.GetSectionWriter().Append(new LinkItem(writer,source));
						}
						if(ID.Equals(StringTable.Get(-1510205813)))
						{
							TextSourceBase source=new TextSourceBase(ID,Peger);
							writer.GetSectionWriter().Append(new LinkItem(writer,source));
						}
						if(ID.Equals(StringTable.Get(-1510210047)))
						{
							TextSourceBase source=new TextSourceBase(ID,Peger);
							writer.GetSectionWriter().Append(new LinkItem(writer,source));
						}
					}
				}
				// Reset only after delivery, so the same text is not delivered twice.
				ResetState();
			}
			return (true);
		}
		//----------------------------------
		public override bool IsCacheable()
		{
			return true;
		}
		public override bool ProcessCharacter(int nextChar)
		{
			// Each code is cast to char, so 65 appends 'A' and values above 0xFFFF keep only their
			// low 16 bits.
			Peger+=((char)nextChar).ToString();
			return true;
		}
		public override bool ProcessToken(SignedNumber token)
		{
			// A token arriving before FinishPage changes which target the buffered text reaches.
			ID=token.Head;
			return true;
		}
		//--------------------------
		public override void ResetState()
		{
			Peger=string.Empty;
		}
	}
	//------------------------------------------
	internal sealed class SequenceHandler : FilterBase
	{
		/// <summary>
		/// Taken from the context; FinishPage stores each sequence's entry count here.
		/// </summary>
		private ResultCache results;
		private BindingRunner runner;
		private BindingEntry entry;
		/// <summary>
		/// Counts start tokens since the reset token and serves as the key when the count is
		/// stored.
		/// </summary>
		private int sequenceNumber;
		/// <summary>
		/// Raised by CanLoad and lowered by FinishPage; the runner is stored and written only when
		/// it returns to zero.
		/// </summary>
		private int depth;
		/// <summary>
		/// Index of the last entry fetched; -1 so the first entry token fetches index 0.
		/// </summary>
		private int entryIndex=-1;
		//-------------------------
		public SequenceHandler():base(null)
		{
		}
		public SequenceHandler(Context2 ctx):base(ctx)
		{
			results=ctx.GetResultCache();
		}
		//-------------------------
		public override void SetContext(Context2 ctx)
		{
			context = ctx;
			results=ctx.GetResultCache();
			ResetState();
		}
		//----------------------
		public override bool CanLoad()
		{
			depth++;
			return true;
		}
		public override bool CanSave()
		{
			if(runner!=null)
			{
				context.GetWriter().WriteItem(runner);
			}
			return true;
		}
		//----------------------
		public override bool ProcessToken(SignedNumber token)
		{
			// Tokens count as handled unless unknown under a mode outside 0 to 2.
			bool handled=true;
			bool known=false;
			string head=token.Head;
			if(context.IsActive())
			{
				known=true;
				if(head.Equals(StringTable.Get(-1510009740)))
				{
					sequenceNumber=0;
				}
				else if(head.Equals(StringTable.Get(-1510209053)))
				{
					// A start token creates a fresh runner in mode 0, resets entry index and depth
					// and advances the sequence number, e.g. the third start after a reset gives
					// 3.
					runner=new BindingRunner(context.GetWriter());
					runner.SetMode(0);
					entryIndex=-1;
					sequenceNumber++;
					depth=0;
				}
				else if(head.Equals(StringTable.Get(-1510009811)))
				{
					// Mode 1 only when the token carries a number whose digits equal one
					// string-table value; otherwise mode 0.
					if(token.HasNumber&&token.Digits==StringTable.Get(-1510208289))
					{
						runner.SetMode(1);
					}
					else
					{
						runner.SetMode(0);
					}
				}
				else if(head.Equals(StringTable.Get(-1510009521)))
				{
					runner.SetMode(2);
				}
				else if(head.Equals(StringTable.Get(-1510009495)))
				{
					runner.SetName(token.Digits);
				}
				else if(head.Equals(StringTable.Get(-1510009505)))
				{
					// Moves to the next entry and starts it disabled; a later enable token turns
					// it on.
					entryIndex++;
					entry=runner.GetEntry(entryIndex);
					entry.SetEnabled(false);
				}
				else if(head.Equals(StringTable.Get(-1510009011)))
				{
					// Sets the kind only while still unset (-1) and only for 0 to 2; the next
					// branch sets it in that range unconditionally.
					if(entry.GetKind()==-1)
					{
						int kind=token.ParseInt();
						if(kind>=0&&kind<=2)
						{
							entry.SetKind(kind);
						}
					}
				}
				else if(head.Equals(StringTable.Get(-1510008961)))
				{
					int kind=token.ParseInt();
					if(kind>=0&&kind<=2)
					{
						entry.SetKind(kind);
					}
				}
				else if(head.Equals(StringTable.Get(-1510009282)))
				{
					entry.SetLevel(token.ParseInt());
				}
				else if(head.Equals(StringTable.Get(-1510010292)))
				{
					entry.SetEnabled(true);
				}
				else if(head.Equals(StringTable.Get(-1510009047)))
				{
					entry.SetStart(token.ParseInt());
				}
				else if(head.Equals(StringTable.Get(-1510008978)))
				{
					entry.SetKind(token.Digits==StringTable.Get(-1510208289));
				}
				else if(head.Equals(StringTable.Get(-1510009185)))
				{
					if(entry.GetStyle()==-1)
					{
						// Style is stored offset by 1000, e.g. 3 becomes 1003; this branch only
						// fills an unset style, the next one overwrites.
						entry.SetStyle(token.ParseInt()+1000);
					}
				}
				else if(head.Equals(StringTable.Get(-1510009202)))
				{
					entry.SetStyle(token.ParseInt()+1000);
				}
			}
			// Checked independently of the active state; the one head recognized here skips the
			// rest of its group.
			if(context.IsPassthrough())
			{
				if(head.Equals(StringTable.Get(-1509982468)))
				{
					known=true;
					context.SkipGroup();
				}
			}
			if(!known)
			{
				// Unknown heads are accepted for modes 0 to 2; any other mode reports the token
				// unhandled.
				switch(context.GetUnknownTokenMode())
				{
					case 0:
					case 1:
					case 2:
						handled=true;
						break;
					default:
						handled=false;
						break;
				}
			}
			return handled;
		}
		//------------------------------
		public override bool FinishPage()
		{
			// The decrement runs even without a runner, keeping depth paired with CanLoad.
			depth--;
			if(runner!=null)
			{
				if(depth==0)
				{
					// Key is the sequence number as text, e.g. "2" for the second sequence, and
					// the value is the runner's count as text.
					results.StoreText(sequenceNumber.ToString(),runner.GetCount().ToString());
					context.GetWriter().WriteItem(runner);
				}
			}
			return true;
		}
		public override bool IsCacheable()
		{
			return true;
		}
		public override bool ProcessCharacter(int nextChar)
		{
			return true;
		}
		//--------------------------
		public override void ResetState()
		{
		}
	}
