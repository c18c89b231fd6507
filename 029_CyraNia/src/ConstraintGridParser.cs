/*
 * Builds a grid and sets its values from a parameter string read from pp. Tokens beginning with
 * 'c' or 't' choose index selections, and each following number is stored for the whole grid, per
 * selected index, or per selected pair, depending on which selections came before it. If no
 * whole-grid value results, a fallback is taken from another pp setting or from cell (0,0).
 */
using System;

// Grid whose cell values are read from a parameter string.
internal sealed class ConstraintGridParser : CellGrid {
	
	// Constructor
	public ConstraintGridParser(int h, int w, byte initialType, FeatureSwitches pp) : 
			base(h, w, initialType) {
		
		// Reading the parameters
		string sParams = pp.__n3d83f127184ab7a0e7ae5e6f(StringTable.Lookup(-1510179555));
		// A missing parameter string is rejected outright.
		if(sParams == null)
			throw new ArgumentException(StringTable.Lookup(-1510179581));
		
		ArrayConverter.CharScanner stringEnumerator = new ArrayConverter.CharScanner(sParams);
		string param;   // current parameter
		// 0 means no selection yet, 1 means 't' only, 2 means 'c' only, 3 means both; for example
		// 'c…' then 't…' moves it 0 to 2 to 3.
		byte    nextParamType = 0;  
		bool[]  nearSourceColorTolerant = null; // selection given by a 't' token
		bool[]  nearSourceColorWeak = null; // selection given by a 'c' token
			
		while(stringEnumerator.zqu()) {
			
			param = stringEnumerator.NextToken().ToLower();
			switch(param[0]) {
				case 'c':
					nearSourceColorWeak = CellGrid.sey(param, ser);
					if(nextParamType == 1)
						nextParamType = 3;
					else
						nextParamType = 2;
					continue;
				case 't':
					nearSourceColorTolerant = CellGrid.sey(param, seq);
					if(nextParamType == 2)
						nextParamType = 3;
					else
						nextParamType = 1;
					continue;
			}
			
			int tolerance; // the current value
			try {
				tolerance = Int32.Parse(param);
			}
			catch(FormatException) {
				throw new ArgumentException(StringTable.Lookup(-1510179494) + param);
			}

			// Zero and negative values are rejected before any selection is used.
			if(tolerance <= 0)
				throw new ArgumentException(StringTable.Lookup(-1510179467) + tolerance);

			switch(nextParamType) {
				case 0:
					__n0ce5366945eaa0935fc2ddaf((object)tolerance);
					break;
				case 1:
					for(int j = nearSourceColorTolerant.Length - 1; j >= 0; j--)
						if(nearSourceColorTolerant[j])
							__nab1de1f479aaa679de304780(j, (object)tolerance);
					break;
				case 2:
					for(int j = nearSourceColorWeak.Length - 1; j >= 0; j--)
						if(nearSourceColorWeak[j])
							__n0ce5366945eaa0935fc2ddaf(j, (object)tolerance);
					break;
				// Both selections are set here, so every pair (j, k) marked in both arrays
				// receives the value.
				default:
					for(int j = nearSourceColorTolerant.Length - 1; j >= 0; j--)
						for(int k = nearSourceColorWeak.Length - 1; k >= 0; k--)
							if(nearSourceColorTolerant[j] && nearSourceColorWeak[k])
								__n0ce5366945eaa0935fc2ddaf(j, k, (object)tolerance);
					break;
			}
			// Each number consumes the selections before it, so a later number applies grid-wide
			// unless new selections precede it.
			nextParamType = 0;
			nearSourceColorTolerant = null;
			nearSourceColorWeak = null;
		}

		// Setting the default values.
		if(base.__n0ce5366945eaa0935fc2ddaf() == null) {
			int pixelsNumber = 0;
			for(int i = h - 1; i >= 0; i--)
				for(int j = w - 1; j >= 0; j--)
					if(ses[i][j] == 0)
						pixelsNumber++;
			// When any cell has type 0, the default comes from the other pp setting and the origin
			// handling below is skipped.
			if(pixelsNumber != 0) {
				__n0ce5366945eaa0935fc2ddaf((object)Int32.Parse(pp.__n3d83f127184ab7a0e7ae5e6f().__n3d83f127184ab7a0e7ae5e6f(StringTable.Lookup(-1510179555))));
				return;
			}
			// Otherwise cell (0,0) supplies the default, and origin entries of its type are reset
			// to 0.
			__n0ce5366945eaa0935fc2ddaf(base.__n0ce5366945eaa0935fc2ddaf(0, 0));
			switch(ses[0][0]) {
				case 2:
					for(int j = w - 1; j >= 0; j--)
						if(ses[0][j] == 2)
							ses[0][j] = 0;
					sew[0] = null;
					break;
				case 1:
					for(int i = h - 1; i >= 0; i--)
						if(ses[i][0] == 1)
							ses[i][0] = 0;
					sev[0] = null;
					break;
				case 3:
					ses[0][0] = 0;
					sex[StringTable.Lookup(-1510100271)] = null;
					break;
			}
		}
	}
}
