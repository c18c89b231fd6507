/*
 * Parses a byte stream of brace-delimited groups and backslash control words, passing control
 * words to a TokenDispatcher and plain characters to the FilterBase of the current RenderState.
 * Each public Parse method calls Setup to build fresh per-run objects, selects a starting
 * destination, runs ReadTokens and records start and end times. OpenGroup pushes the current
 * RenderState onto a stack and CloseGroup pops it, so settings made inside a group are undone at
 * its closing brace. A per-state kind value (0, 1, 2, 3 or 4) changes how later bytes are treated:
 * kind 2 skips, kinds 1 and 3 count bytes down, and kind 3 also delivers raw bytes.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Text;

internal sealed class Context2 {
   /// <summary>
   /// Trace output from OpenGroup, CloseGroup and HandleControlWord is written only while this is
   /// true.
   /// </summary>
   private static bool traceEnabled = false;

   private string currentString = null;

   private bool suppressed = false;

   private bool paused = false;

   private LayoutNode layoutNode = null;

   /// <summary>
   /// Set by the constructor, but each Setup call overwrites it; ParseWithProperties passes null,
   /// so a later ParseDocument on the same instance uses null.
   /// </summary>
   private Arguments destination = null;

   private TextWriter2 output = null;

   private TokenDispatcher dispatcher = null;

   private ResultCache resultCache = null;

   private ControlWordRegistry handlerRegistry = null;

   private Stack stateStack = null;

   private RenderState currentState = null;

   private PushbackStream input = null;

   /// <summary>
   /// Chosen by the entry point: 0 ParseDocument, 1 ParseWithProperties, 2 ParseToDestination, 3
   /// ParseWithOptions.
   /// </summary>
   private int mode = 0;

   private int groupDepth = 0;

   private int nestingLevel = 0;

   private long byteLimit = 0L;

   private long remainingBytes = 0L;

   /// <summary>
   /// Group depth at which skipping began; CloseGroup ends skipping once the depth drops below it.
   /// </summary>
   private int skipDepth = 0;

   private long bytesRead = 0L;

   private long tokenCount = 0L;

   private long groupOpenCount = 0L;

   private long groupCloseCount = 0L;

   private long characterCount = 0L;

   private long handledTokenCount = 0L;

   private long unhandledTokenCount = 0L;

   private long skippedTokenCount = 0L;

   private long skippedGroupCount = 0L;

   private long startMillis = 0L;

   private long endMillis = 0L;

   private DateTime startTime;

   private DateTime endTime;

   private SignedNumber lastToken = null;

   /// <summary>
   /// Read only in Setup, so listeners must be added before a Parse call to take part in it.
   /// </summary>
   private ArrayList listeners = new ArrayList();

   public Context2(Arguments arguments) {
      destination = arguments;
   }

   public void ParseDocument(Stream stream, TextWriter2 writer) {
      if (stream == null || writer == null) return;

      // Setup must run first because it creates the state, cache and dispatcher that
      // SelectDestination and ReadTokens use.
      Setup(0, writer, stream, destination, null);
      SelectDestination(StringTable.Lookup(-1510178233));

      startTime = DateTime.Now;
      // Ticks are 100-nanosecond units, so dividing by 10000 gives milliseconds.
      startMillis = startTime.Ticks / 10000;
      groupDepth = 0;
      // Exceptions from the token loop are discarded here, so the end time is still recorded;
      // ParseToDestination and ParseWithProperties let them propagate.
      try {
         ReadTokens();
      }
      catch {
      }
      endTime = DateTime.Now;
      endMillis = endTime.Ticks / 10000;
   }

   public void ParseWithOptions(LayoutNode node, Stream stream, TextWriter2 writer) {
      if (stream == null || writer == null || node == null) return;

      Setup(3, writer, stream, destination, node);
      SelectDestination(StringTable.Lookup(-1510178233));

      startTime = DateTime.Now;
      startMillis = startTime.Ticks / 10000;
      groupDepth = 0;
      try {
         ReadTokens();
      }
      catch {
      }
      endTime = DateTime.Now;
      endMillis = endTime.Ticks / 10000;
   }

   public void ParseToDestination(Stream stream, Arguments arguments) {
      if (stream == null || arguments == null) return;

      Setup(2, null, stream, arguments, null);
      SelectDestination(StringTable.Lookup(-1509960300));

      startTime = DateTime.Now;
      startMillis = startTime.Ticks / 10000;
      groupDepth = 0;
      ReadTokens();
      endTime = DateTime.Now;
      endMillis = endTime.Ticks / 10000;
   }

   public void ParseWithProperties(Stream stream, TextWriter2 writer, StringTables tables) {
      if (stream == null || writer == null || tables == null) return;

      Setup(1, writer, stream, null, null);

      // Must follow Setup, since Setup replaces resultCache with a new instance.
      ApplyTables(tables);
      SelectDestination(StringTable.Lookup(-1509960300));
      // ReadTokens passes plain characters on only when groupDepth is nonzero, so starting at 1
      // lets text outside any braces reach the handler.
      groupDepth = 1;
      SetStateValue(536870912);
      startTime = DateTime.Now;
      startMillis = startTime.Ticks / 10000;
      ReadTokens();
      endTime = DateTime.Now;
      endMillis = endTime.Ticks / 10000;
   }

   public void AddListener(IRequestHandler handler) {
      listeners.Add(handler);
   }

   public void RemoveListener(IRequestHandler handler) {
      listeners.Remove(handler);
   }

   /// <summary>
   /// Builds the state for one run; every earlier state, stack and dispatcher is replaced.
   /// </summary>
   private void Setup(int newMode, TextWriter2 writer, Stream stream, Arguments arguments, LayoutNode node) {
      ResetCounters();

      input = ToPushbackStream(stream);
      mode = newMode;
      output = writer;
      destination = arguments;
      layoutNode = node;
      currentState = new RenderState();
      stateStack = new Stack();
      SetStateValue(1073741825);

      resultCache = new ResultCache(output, destination);
      handlerRegistry = ControlWordRegistry.Initialize(this);
      // This is a static call, so the registry refers to whichever Context2 ran Setup most
      // recently.
      ControlWordRegistry.SetContext(this);
      dispatcher = new TokenDispatcher(this, input);

      // Register external module(s) if any
      foreach (object listener in listeners) {
         if (listener is Listener) {
            dispatcher.AddListener((Listener)listener);
         }
      }
   }

   protected void ResetCounters() {
      bytesRead = 0;
      tokenCount = 0;
      groupOpenCount = 0;
      groupCloseCount = 0;
      characterCount = 0;
      handledTokenCount = 0;
      unhandledTokenCount = 0;
      skippedTokenCount = 0;
      skippedGroupCount = 0;
      startMillis = 0;
      endMillis = 0;
   }

   private PushbackStream ToPushbackStream(Stream stream) {
      if (stream is PushbackStream) {
         return (PushbackStream)stream;
      }
      return new PushbackStream(stream);
   }

   private void ApplyTables(StringTables tables) {
      foreach (string key in tables.GetLabels().Keys) {
         resultCache.StoreResult(key, (string)tables.GetLabels()[key]);

      }
      foreach (string key in tables.GetColors().Keys) {
         resultCache.StoreProfile(key, (RgbColor)tables.GetColors()[key]);

      }
      foreach (string key in tables.GetFormats().Keys) {
         resultCache.StoreText(key, (string)tables.GetFormats()[key]);
      }
      foreach (string key in tables.GetNotes().Keys) {
         resultCache.RunBinding(key, (BindingSource)tables.GetNotes()[key]);
      }
   }

   /// <summary>
   /// Always returns 0. The old handler gets CanLoad before the push and the new state's handler
   /// gets IsCacheable after it; their results only feed the trace.
   /// </summary>
   public int OpenGroup() {
      int result = 0;
      groupOpenCount++;
      groupDepth++;
      nestingLevel++;
      // Groups opened while skipping are counted, but nesting still goes up so the matching closes
      // stay balanced.
      if (GetStateKind() == 2) {
         skippedGroupCount++;
      }
      FilterBase handler = GetCurrentHandler();

      bool status = false;
      if (handler != null) {
         if (traceEnabled) {
            WriteTrace(output, groupDepth, StringTable.Lookup(-1509961003));
            WriteTrace(output, groupDepth, StringTable.Lookup(-1509961190) + handler.ToString());
         }
         status = handler.CanLoad();
         if (traceEnabled) {
            WriteTrace(output, groupDepth, StringTable.Lookup(-1509961216));
         }
      }
      stateStack.Push(currentState);
      // The new RenderState is built from the current one, which is kept on the stack and restored
      // by CloseGroup.
      currentState = new RenderState(currentState);
      currentState.isEnabled = true;

      handler = GetCurrentHandler();
      if (traceEnabled) {
         WriteTrace(output, groupDepth, StringTable.Lookup(-1509961136));
         if (lastToken != null) {
            WriteTrace(output, groupDepth, StringTable.Lookup(-1509961101) + lastToken.Head);
         }
         WriteTrace(output, groupDepth, StringTable.Lookup(-1509961314) + groupDepth);
         WriteTrace(output, groupDepth, StringTable.Lookup(-1509961190) + handler);
      }
      if (handler != null) {
         status = handler.IsCacheable();
      }

      if (traceEnabled) {
         WriteTrace(output, groupDepth, StringTable.Lookup(-1509961337) + status);
      }
      return result;
   }

   /// <summary>
   /// The message always goes to the console. A TextWriter2 or Arguments target also gets it with a
   /// prefix and two spaces per depth level, so depth 3 gives six spaces; negative depths count as
   /// 0.
   /// </summary>
   public static void WriteTrace(object target, int depth, string message) {
      Console.Out.WriteLine(message);
      if (target == null) {
         return;
      }
      if (depth < 0) {
         depth = 0;
      }
      string indent = new string(' ', depth * 2);
      if (target is TextWriter2) {
         ((TextWriter2)target).WriteItem(new TextContent(StringTable.Lookup(-1510115991) + indent + message));
         return;
      }
      if (target is Arguments) {
         try {
            ((Arguments)target).WriteItem(new TextContent(StringTable.Lookup(-1510115991) + indent + message));
         }
         catch (EncodingException) {
         }
      }
   }

   /// <summary>
   /// Returns -1 when there is no saved state to restore, which happens when closing braces
   /// outnumber opening ones; ReadTokens ignores this value.
   /// </summary>
   public int CloseGroup() {
      int result = 0;
      groupCloseCount++;
      // FinishPage is called only when not skipping, so skipped destinations never finish.
      if (GetStateKind() != 2) {
         if (traceEnabled) {
            WriteTrace(output, groupDepth, StringTable.Lookup(-1509961269));
            if (lastToken != null) {
               WriteTrace(output, groupDepth, StringTable.Lookup(-1509961101) + lastToken.Head);
            }
            WriteTrace(output, groupDepth, StringTable.Lookup(-1509961314) + groupDepth);
            WriteTrace(output, groupDepth, StringTable.Lookup(-1509961190) + GetCurrentHandler());
            WriteTrace(output, groupDepth, string.Empty);
         }
         FilterBase handler = GetCurrentHandler();

         bool finished = false;
         if (handler != null) {
            finished = handler.FinishPage();
         }
         if (traceEnabled) {
            WriteTrace(output, groupDepth, StringTable.Lookup(-1509961237) + finished);
            WriteTrace(output, groupDepth, string.Empty);
         }
      }
      if (stateStack.Count > 0) {
         currentState = (RenderState)stateStack.Pop();
      }
      else {
         result = -1;
      }
      nestingLevel--;
      groupDepth--;
      // The kind is read from the restored state. Example: skipping begun at depth 3 sets
      // skipDepth to 3; the closing brace brings depth to 2, which is less than 3, so the kind
      // goes back to 0.
      if (GetStateKind() == 2 && groupDepth < skipDepth) {
         SetStateKind(0);
      }
      return result;
   }

   /// <summary>
   /// Always returns 0. In skip kind the token is only counted; otherwise dispatcher.Handle
   /// decides, and a nonzero result is counted as unhandled and not passed on.
   /// </summary>
   public int HandleControlWord(SignedNumber token) {
      int result = 0;
      tokenCount++;
      if (traceEnabled) {
         WriteTrace(output, groupDepth, StringTable.Lookup(-1509961422) + token.Head);
      }
      if (GetStateKind() == 2) {
         skippedTokenCount++;
         if (traceEnabled) {
            WriteTrace(output, groupDepth, StringTable.Lookup(-1509961377));
         }
         return result;
      }
      result = dispatcher.Handle(token, groupDepth);
      if (result == 0) {
         handledTokenCount++;
         return result;
      }
      else {
         unhandledTokenCount++;
         result = 0;
      }

      return result;
   }

   /// <summary>
   /// Always returns 0, so ConsumeCharacter never stops the read loop itself.
   /// </summary>
   public int HandleCharacter(int character) {
      characterCount++;
      if (GetStateKind() == 2) {
         return 0;
      }
      FilterBase handler = GetCurrentHandler();

      if (handler != null) {
         handler.ProcessCharacter(character);
         return 0;
      }

      return 0;
   }

   public RenderState GetCurrentState() {
      return currentState;
   }

   public int GetStateValue() {
      return currentState.foreMask;
   }

   public int SetStateValue(int value) {
      currentState.foreMask = value;
      return currentState.foreMask;
   }

   public int GetMode() {
      return mode;
   }

   public TextWriter2 GetOutput() {
      return output;
   }

   public Arguments GetDestination() {
      return destination;
   }

   public ResultCache GetBuilder() {
      return resultCache;
   }

   /// <summary>
   /// Returns false in both cases. An unknown name leaves the current handler in place and switches
   /// to skip kind.
   /// </summary>
   public bool SelectDestination(string name) {
      FilterBase handler = ControlWordRegistry.Resolve(name);
      if (handler != null) {
         currentState.style = handler;
         return false;
      }
      EnterSkipMode();
      return false;
   }

   public FilterBase GetCurrentHandler() {
      return currentState.style;
   }

   public FilterBase FindHandler(string name) {
      return ControlWordRegistry.Resolve(name);
   }

   public bool GetStateFlag() {
      return currentState.isEnabled;
   }

   public bool SetStateFlag(bool value) {
      currentState.isEnabled = value;
      return currentState.isEnabled;
   }

   /// <summary>
   /// Reads until end of stream or until a helper returns nonzero. CanSave is called on the final
   /// handler only when the end of the stream is reached, not on an early return.
   /// </summary>
   public void ReadTokens() {
      int character = 0;
      SetStateKind(0);
      while ((character = input.ReadByte()) != -1) {
         bytesRead++;
         // In kind 3 every byte, braces and backslashes included, goes straight to the handler
         // until the byte limit runs out.
         if (GetStateKind() == 3) {
            if (ConsumeCharacter(character) != 0) {
               return;
            }
         }
         else {
            switch (character) {
            case 10:
               // '\n'
               break;
            case 13:
               // '\r'
               break;
            case 123:
               // '{'
               OpenGroup();
               break;
            case 125:
               // '}'
               CloseGroup();
               break;
            case 92:
               // '\'
               if (ReadControlWord(input) != 0) {
                  return;
               }
               break;
            default:
               if (groupDepth != 0) {
                  // Kind 4 joins this byte and the next into two hex digits; "e9" becomes 233. End
                  // of stream or a non-hex pair ends the parse.
                  if (GetStateKind() == 4) {
                     StringBuilder sb = new StringBuilder();
                     sb.Append((char)character);
                     if ((character = input.ReadByte()) == -1) {
                        return;
                     }
                     bytesRead++;
                     sb.Append((char)character);
                     try {
                        character = int.Parse(sb.ToString(), NumberStyles.HexNumber);
                     }
                     catch {
                        return;
                     }
                     SetStateKind(0);
                  }
                  if (ConsumeCharacter(character) != 0) {
                     return;
                  }
               }
               break;
            }
         }
      }
      FilterBase handler = GetCurrentHandler();
      if (handler != null) {
         handler.CanSave();
      }
   }

   /// <summary>
   /// The counters are decremented before the character is delivered, so the byte that reaches zero
   /// is still passed on. Example: with byteLimit 2 both bytes are delivered and the kind returns
   /// to 0 after the second.
   /// </summary>
   private int ConsumeCharacter(int character) {
      if (GetStateKind() == 3) {
         long remaining;
         remaining = --byteLimit;
         if (remaining <= 0) {
            ResetState();
         }
      }
      if (GetStateKind() == 1) {
         long remaining;
         remaining = --remainingBytes;
         if (remaining <= 0) {
            ResetState();
         }
      }
      return HandleCharacter(character);
   }

   /// <summary>
   /// Returns -7 at end of stream, or otherwise the HandleControlWord result. "\fs24 x" gives Head
   /// "fs" and Digits "24" and consumes the space; "\li-360\x" sets IsNegative and pushes the
   /// backslash back.
   /// </summary>
   private int ReadControlWord(PushbackStream stream) {
      int character = 0;
      int first = stream.ReadByte();
      character = first;
      if (first == -1) {
         return -7;
      }

      bytesRead++;
      StringBuilder name = new StringBuilder();
      StringBuilder digits = new StringBuilder();
      SignedNumber token = new SignedNumber();
      // A first byte that is neither a letter nor a digit makes a one-character token such as an
      // escaped brace.
      if (!char.IsLetterOrDigit((char)character)) {
         name.Append((char)character);
         token.Head = name.ToString();
         int symbolResult = HandleControlWord(token);
         lastToken = token;
         return symbolResult;
      }
      // The first byte may be a digit, but only letters continue the name after it.
      do {
         name.Append((char)character);
         character = stream.ReadByte();
         bytesRead++;
      }
      while (Char.IsLetter((char)character));

      token.Head = name.ToString();
      if ((ushort)character == 45) {
         token.IsNegative = true;
         if ((character = stream.ReadByte()) == -1) {
            return -7;
         }
         bytesRead++;
      }
      if (Char.IsDigit((char)character)) {
         token.HasNumber = true;
         do {
            digits.Append((char)character);
            character = stream.ReadByte();
            bytesRead++;
         }
         while (Char.IsDigit((char)character));
         token.Digits = digits.ToString();
      }
      // One space after a control word is its delimiter and is dropped; any other byte is returned
      // to the stream for the main loop.
      if ((ushort)character != 32) {
         stream.PushBack(character);
      }

      int result = HandleControlWord(token);
      lastToken = token;
      return result;
   }

   public int SetStateKind(int kind) {
      currentState.backMask = kind;
      return currentState.backMask;
   }

   public int GetStateKind() {
      return currentState.backMask;
   }

   public int GetGroupDepth() {
      return groupDepth;
   }

   public void ResetState() {
      SetStateKind(0);
   }

   /// <summary>
   /// Records the depth so that CloseGroup can end skipping when this group closes.
   /// </summary>
   public void EnterSkipMode() {
      SetStateKind(2);
      skipDepth = groupDepth;
   }

   public void SetRemainingB(long count) {
      SetStateKind(1);
      remainingBytes = count;
   }

   /// <summary>
   /// Same effect as SetByteLimitValue, which takes a long count.
   /// </summary>
   public void SetByteLimit(int limit) {
      SetStateKind(3);
      byteLimit = limit;
   }

   public void SetByteLimitValue(long limit) {
      SetStateKind(3);
      byteLimit = limit;
   }

   /// <summary>
   /// Tests the parse mode, not the state kind, so it is true for the whole of a ParseToDestination
   /// run.
   /// </summary>
   public bool IsInSkipState() {
      return GetMode() == 2;
   }

   /// <summary>
   /// True for modes 0 and 1, that is ParseDocument and ParseWithProperties runs.
   /// </summary>
   public bool IsFinalState() {
      if (IsInitialState()) {
         return true;
      }
      return IsStateOne();
   }

   public bool IsInitialState() {
      return GetMode() == 0;
   }

   public bool IsStateOne() {
      return GetMode() == 1;
   }

   /// <summary>
   /// Reads the current RenderState, so the value is restored when the enclosing group closes.
   /// </summary>
   public bool GetStateFlagH() {
      return currentState.isBold;
   }

   public bool SetStateFlagH(bool value) {
      currentState.isBold = value;
      return currentState.isBold;
   }

   public string GetCurrentString() {
      return currentString;
   }

   public void SetCurrentString(string value) {
      currentString = value;
   }

   /// <summary>
   /// Sets both values in one call; neither is read anywhere else in this class.
   /// </summary>
   public void SetCurrentStringWithPause(string value, bool pause) {
      currentString = value;
      SetPaused(pause);
   }

   public bool IsSuppressedFlag() {
      return suppressed;
   }

   public void SetSuppressed(bool value) {
      suppressed = value;
   }

   public bool IsPausedFlag() {
      return paused;
   }

   public void SetPaused(bool value) {
      paused = value;
   }
}
