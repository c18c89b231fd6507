/*
 * A stateless no-op handler, a registry mapping command names to handler instances, and a handler
 * that gathers hex-encoded text and embedded binary image data. ControlWordRegistry creates
 * handlers by reflection from a type name given at registration. It reuses one instance per type
 * except for TextInputHandler and ParameterHandler, and gives each resolved handler the shared
 * context before returning it. Unregistered names fall back to the handler stored under a default
 * name. InkCollector decodes pairs of hex digits, switches to raw byte collection after a length
 * token, and on FinishPage turns the bytes into a Canvas sized from layout tokens and adds it to
 * the context's arguments.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

	// ------------------------------------
	internal  sealed class NullHandler : FilterBase
	{
		//----------------------------
		private static NullHandler sharedObj = new NullHandler();
		//-----------------------
		public static NullHandler GetInstance()
		{
			// Every caller gets the same instance; it has no fields, so its callbacks behave the
			// same wherever it is registered.
			return sharedObj;
		}
		//------------------------------
		public override bool CanLoad()
		{
			return true;
		}
		public override void ResetState()
		{
		}
		public override bool CanSave()
		{
			return true;
		}
		//-------------------------
		public override bool FinishPage()
		{
			return true;
		}
		public override bool IsCacheable()
		{
			return true;
		}
		//------------------------
		public override bool ProcessCharacter(int nextChar)
		{ 
			return true;
		}
		public override bool ProcessToken(SignedNumber token)
		{
			return true;
		}
		//-----------------
		public static string GetTypeName()
		{
			return typeof(NullHandler).Name;
		}
		public override int GetPriority()
		{
			return 2;
		}
	}
	//--------------------------
	internal sealed class ControlWordRegistry
	{
		/// <summary>
		/// Created lazily by GetInstance or Initialize; creation also runs the default
		/// registrations.
		/// </summary>
		private static ControlWordRegistry instance=null;
		/// <summary>
		/// Maps command names to handlers and doubles as the lock object guarding singleton
		/// creation.
		/// </summary>
		private static Hashtable handlers=new Hashtable(300,0.95f);
		/// <summary>
		/// Last handler created for each type name, reused by later registrations of that type.
		/// </summary>
		private static Hashtable handlersByType=new Hashtable(10,0.95f);
		/// <summary>
		/// Given to each handler at registration and again on every Resolve; null until SetContext
		/// or Initialize runs.
		/// </summary>
		private static Context2 sharedContext=null;
		//-----------------------
		public static void SetContext(Context2 ctx)
		{
			sharedContext=ctx;
		}
		public static ControlWordRegistry GetInstance()
		{
			lock(handlers)
			{
				if(instance==null)
				{
					instance=new ControlWordRegistry();
					RegisterDefaults();
				}
				return instance;
			}
		}
		public static ControlWordRegistry Initialize(Context2 ctx)
		{
			lock(handlers)
			{
				// The context is set before the defaults register so they receive it; a later call
				// replaces it even when the instance already exists.
				SetContext(ctx);
				if(instance==null)
				{
					instance=new ControlWordRegistry();
					RegisterDefaults();
				}
				return instance;
			}
		}
		//-----------------------
		private static void RegisterDefaults()
		{
			// This first name is also the fallback Resolve uses for unregistered names.
			Register(StringTable.Get(-1509960300),new object[]{StringTable.Get(-1509982818),string.Empty});
			Register(StringTable.Get(-1510178233),new object[]{StringTable.Get(-1509982360),string.Empty});
		}
		//-----------------------
		public static FilterBase Resolve(string name)
		{
			FilterBase handler=null;
			// An unregistered name resolves to the default handler; the result is null only if no
			// default is stored.
			if(handlers.ContainsKey(name))
			{
				handler=(FilterBase)handlers[name];
			}
			else
			{
				handler=(FilterBase)handlers[StringTable.Get(-1509960300)];
			}
			if(handler!=null)
			{
				// Reapplied on every lookup; for TextInputHandler this also clears buffered text,
				// since its SetContext calls ResetState.
				handler.SetContext(sharedContext);
			}
			return handler;
		}
		//-----------------------
		public static bool Register(string name,object[] args)
		{
			// A duplicate name keeps its first registration and still reports success.
			if(handlers.ContainsKey(name))
			{
				return true;
			}
			string typeName=StringTable.Get(-1509960313)+(string)args[0];
			// The type name is a string-table prefix plus args[0]; if it contains one string-table
			// marker, the name maps to the shared NullHandler without reflection.
			if(typeName.IndexOf(StringTable.Get(-1509982360))>=0)
			{
				handlers[name]=NullHandler.GetInstance();
				return true;
			}
			Type type=null;
			try
			{
				// A name the runtime cannot find gives null, a malformed one throws; both return
				// false without registering.
				type=Type.GetType(typeName);
			}
			catch
			{
				return false;
			}
			if(type==null)
			{
				return false;
			}
			FilterBase handler=null;
			// Reusing the cached instance means every name of that type shares state; types that
			// keep a command name or parameter get their own instance per name.
			if(handlersByType.ContainsKey(type.Name)&&!type.Equals(typeof(TextInputHandler))&&!type.Equals(typeof(ParameterHandler)))
			{
				handler=(FilterBase)handlersByType[type.Name];
			}
			else
			{
				try
				{
					// Needs a public parameterless constructor; without one GetConstructor yields
					// null, Invoke throws, and the catch returns false.
					handler=(FilterBase)type.GetConstructor(BindingFlags.Instance|BindingFlags.Public,null,new Type[0],null).Invoke(null);
				}
				catch
				{
					return false;
				}
			}
			// Runs for reused instances too, so every name sharing one sees the newest context.
			handler.SetContext(sharedContext);
			if(type.Equals(typeof(TextInputHandler)))
			{
				((TextInputHandler)handler).SetCommandName(name);
			}
			if(type.Equals(typeof(ParameterHandler)))
			{
				((ParameterHandler)handler).SetCommandName(name);
				((ParameterHandler)handler).SetParameter((string)args[1]);
			}
			// Both maps are updated, so later registrations of this type reuse this instance
			// unless it is one of the two excluded types.
			handlers[name]=handler;
			handlersByType[type.Name]=handler;
			return true;
		}
		//-----------------------
		public static bool TryHandle(string name,Filter filter)
		{
			FilterBase handler=Resolve(name);
			// A null handler makes this return false without touching the filter.
			return handler!=null&&handler.AddFilter(filter);
		}
		public static bool TryHandleFallback(string name,Filter filter)
		{
			FilterBase handler=Resolve(name);
			return handler!=null&&handler.RemoveFilter(filter);
		}
	}
	//---------------------------------
	internal sealed class InkCollector : FilterBase
	{
		//------------------------------
		private CharBuffer decoded;
		/// <summary>
		/// Width and height are divided by 15 for the Canvas size, e.g. 2880 gives 192.
		/// </summary>
		private long width;
		private long height;
		private long xpos;
		private long ypos;
		private int cropLeft;
		private int cropRight;
		private int cropTop;
		private int cropBottom;
		/// <summary>
		/// 0 reads characters as hex text; 1 collects raw image bytes until bytesLeft reaches zero.
		/// </summary>
		private int state;
		/// <summary>
		/// Bytes still expected in the binary run, set from the length token.
		/// </summary>
		private long bytesLeft;
		private MemoryStream imageBytes;
		/// <summary>
		/// Holds a pending hex digit until its pair arrives.
		/// </summary>
		private StringBuilder oldstring=new StringBuilder(0);
		private StringBuilder newstring=new StringBuilder();
		private int scaleX=100;
		private int scaleY=100;
		//-----------------------
		public InkCollector():base(null)
		{
		}
		public InkCollector(Context2 ctx):base(ctx)
		{
		}
		//--------------------------
		public override bool CanSave()
		{
			// Pending text is flushed only in the active state.
			if(context.IsActive())
			{
				if(newstring.Length>0)
				{
					doFlush();
				}
			}
			return true;
		}
		//-------------------------
		public override bool FinishPage()
		{
			NotifyDataAll();
			if(context.IsActive())
			{
				if(newstring.Length>0)
				{
					doFlush();
				}
				// Image bytes become a canvas once and are then dropped, so a later FinishPage
				// does not add them again.
				if(imageBytes!=null)
				{
					flushBytes();
					imageBytes=null;
				}
				// A closing string-table text is written after the flushes, in the active state
				// only.
				writeText(StringTable.Get(-1510082445));
				return true;
			}
			if(context.IsPassthrough()&&(imageBytes!=null))
			{
				flushBytes();
				imageBytes=null;
			}
			return true;
		}
		//--------------------
		private bool flushBytes()
		{
			Canvas canvas=null;
			try
			{
				// Unreadable bytes leave canvas null; the exception is swallowed and only the
				// state is reset.
				canvas=Canvas.FromBytes(imageBytes.ToArray());
			}
			catch
			{
			}
			if(canvas!=null)
			{
				// SetSize is called first with the position and then with width and height, each
				// divided by 15.
				canvas.SetSize(xpos/15f,ypos/15f);
				canvas.SetSize(width/15f,height/15f);
				canvas.SetScale((float)scaleX,(float)scaleY);
				try
				{
					if(context.IsActive())
					{
						context.GetArguments().AddCanvas(canvas);
					}
					if(context.IsPassthrough())
					{
						context.GetArguments().AddCanvas(canvas);
					}
				}
				catch
				{
				}
			}
			// Back in state 0, later characters are read as hex text again.
			state=0;
			return true;
		}
		//------------------
		public override bool IsCacheable()
		{
			// Calls NotifyStartAll as a side effect, paired with NotifyDataAll in FinishPage.
			NotifyStartAll();
			return true;
		}
		//------------------------
		public override bool CanLoad()
		{
			if(context.IsActive())
			{
				if(newstring.Length>0)
				{
					doFlush();
				}
			}
			return true;
		}
		//------------------------------
		public override bool ProcessCharacter(int nextChar)
		{
			// Pending text longer than 254 characters is flushed before the next character, in the
			// active state only.
			if(context.IsActive()&&newstring.Length>254)
			{
				doFlush();
			}
			if(decoded==null)
			{
				decoded=new CharBuffer();
			}
			// Hex digits collect in pairs, e.g. '4' then '1' parse to 0x41 and append 'A'; an
			// invalid pair is dropped.
			if(state==0)
			{
				oldstring.Append((char)nextChar);
				if(oldstring.Length==2)
				{
					try
					{
						decoded.Append((char)int.Parse(oldstring.ToString(),NumberStyles.HexNumber));
					}
					catch
					{
					}
					// A fresh builder starts the next pair whether or not parsing succeeded.
					oldstring=new StringBuilder();
				}
			}
			else if(state==1)
			{
				// Keeps each code's low 8 bits and leaves byte mode once the count reaches zero,
				// e.g. a length of 3 takes three characters.
				if(imageBytes==null)
				{
					imageBytes=new MemoryStream();
				}
				imageBytes.WriteByte((byte)nextChar);
				bytesLeft--;
				if(bytesLeft==0)
				{
					state=0;
				}
			}
			return true;
		}
		//-----------------------
		public override bool ProcessToken(SignedNumber token)
		{
			bool handled=false;
			bool known=false;
			string head=token.Head;
			if(context.IsActive())
			{
				known=true;
				// In the active state every head counts as known; heads in this list are accepted
				// with no further effect.
				if(isOneOf(head,-1509982526,-1509999707,-1509989581,-1510000252,-1509960234,-1510010411,-1509999798,-1509959302,-1509987804,-1509959207,-1509959221,-1509959170,-1509959186,-1509999723,-1509987532,-1509999605,-1509999612,-1509984401,-1509984473))
				{
					handled=true;
				}
				if(isOneOf(head,-1509982468,-1509984431,-1509999717))
				{
					context.SkipGroup();
					handled=true;
				}
				if(readLayout(token))
				{
					handled=true;
				}
				if(isOneOf(head,-1509999717,-1509984431))
				{
					context.SkipGroup();
				}
				// The length token enters byte mode with the token's number as the count and
				// passes the same count to SkipBytes.
				if(head.Equals(StringTable.Get(-1509984300)))
				{
					state=1;
					bytesLeft=token.ParseLong();
					context.SkipBytes(bytesLeft);
					handled=true;
				}
			}
			// Here only the listed heads set known, so other heads in passthrough still reach the
			// unknown-token switch.
			if(context.IsPassthrough())
			{
				if(isOneOf(head,-1509982526,-1509999707,-1509989581,-1510000252,-1509960234,-1510010411,-1509999798,-1509987804,-1509959207,-1509959221,-1509959170,-1509959186,-1509999723,-1509987532,-1509999605,-1509999612,-1509984401,-1509984473))
				{
					handled=true;
				}
				if(head.Equals(StringTable.Get(-1509984431)))
				{
					context.SkipGroup();
					handled=true;
				}
				if(isOneOf(head,-1509982468,-1509959302,-1509999717,-1509984431))
				{
					known=true;
					context.SkipGroup();
					handled=true;
				}
				if(readLayout(token))
				{
					handled=true;
				}
				if(head.Equals(StringTable.Get(-1509984300)))
				{
					// Unlike the active branch, byte mode starts here without calling SkipBytes.
					state=1;
					bytesLeft=token.ParseLong();
					handled=true;
				}
			}
			if(!known)
			{
				// Modes 0 and 1 write the pending text and then the token itself as text; mode 2
				// ignores it; other modes report it unhandled.
				switch(context.GetUnknownTokenMode())
				{
					case 0:
					case 1:
						doFlush();
						writeText(token.ToString());
						handled=true;
						break;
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
		//-----------------
		private bool readLayout(SignedNumber token)
		{
			// Each layout head sets one field and returns true; callers use the result only to
			// mark the token handled.
			string head=token.Head;
			if(head.Equals(StringTable.Get(-1509999664)))
			{
				width=token.ParseLong();
				return true;
			}
			if(head.Equals(StringTable.Get(-1509999491)))
			{
				height=token.ParseLong();
				return true;
			}
			if(head.Equals(StringTable.Get(-1509999665)))
			{
				xpos=token.ParseLong();
				return true;
			}
			if(head.Equals(StringTable.Get(-1509999512)))
			{
				ypos=token.ParseLong();
				return true;
			}
			if(head.Equals(StringTable.Get(-1509999739)))
			{
				scaleX=token.ParseInt();
				return true;
			}
			if(head.Equals(StringTable.Get(-1509999691)))
			{
				scaleY=token.ParseInt();
				return true;
			}
			if(head.Equals(StringTable.Get(-1509999550)))
			{
				cropLeft=token.ParseInt();
				return true;
			}
			if(head.Equals(StringTable.Get(-1509999567)))
			{
				cropRight=token.ParseInt();
				return true;
			}
			if(head.Equals(StringTable.Get(-1509999584)))
			{
				cropTop=token.ParseInt();
				return true;
			}
			if(head.Equals(StringTable.Get(-1509999533)))
			{
				cropBottom=token.ParseInt();
				return true;
			}
			return false;
		}
		//-----------------
		private static bool isOneOf(string head,params int[] ids)
		{
			// Compares the head with each id's string-table value in order and stops at the first
			// match.
			foreach(int id in ids)
			{
				if(head.Equals(StringTable.Get(id)))
				{
					return true;
				}
			}
			return false;
		}
		//-----------------
		public override void ResetState()
		{
			// Clears everything except oldstring and imageBytes, so a half-read hex pair or
			// collected image bytes survive a reset.
			newstring=new StringBuilder();
			decoded=null;
			width=0;
			height=0;
			xpos=0;
			ypos=0;
			scaleX=100;
			scaleY=100;
			cropLeft=0;
			cropRight=0;
			cropTop=0;
			cropBottom=0;
			state=0;
			bytesLeft=0;
		}
		//--------------------
		private void doFlush()
		{
			writeText(newstring.ToString());
		}
		//------------------------
		private void writeText(string text)
		{
			// A prefix item is written once when the context state asks for it, and the flag is
			// cleared before any text.
			if(context.GetState().NeedsPrefix)
			{
				context.GetWriter().WriteItem(new TextItem(StringTable.Get(-1510148045)));
				context.GetState().NeedsPrefix=false;
			}
			// Empty text writes nothing beyond a due prefix.
			if(text.Length>0)
			{
				context.GetWriter().WriteItem(new TextItem(text));
			}
		}
	}
