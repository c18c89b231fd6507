using System;
using System.Reflection;

internal abstract partial class DispatchBase
{
	internal CommandSink Sink;

	internal RequestContext Context;

	internal DispatchBase.ConnectionState State;

	public RequestContext GetContext()
	{
		return this.Context;
	}

	public void SetContext(RequestContext context)
	{
		if (context == null)
		{
			throw new ArgumentNullException(StringTable.Lookup(-1510121570));
		}
		this.Context = context;
	}

	public CommandSink GetSink()
	{
		return this.Sink;
	}

	public void SetSink(CommandSink sink)
	{
		if (sink == null)
		{
			throw new ArgumentNullException(StringTable.Lookup(-1510121570));
		}
		this.Sink = sink;
	}

	public static string GetVersionString()
	{
		AssemblyName assemblyName = new AssemblyName(Assembly.GetExecutingAssembly().FullName);
		Version version = assemblyName.Version;
		string separator = StringTable.Lookup(-1510121590);
		// InvariantCulture keeps the four version parts free of locale-specific digits.
		return version.Major.ToString(System.Globalization.CultureInfo.InvariantCulture)
			+ separator + version.Minor.ToString(System.Globalization.CultureInfo.InvariantCulture)
			+ separator + version.Build.ToString(System.Globalization.CultureInfo.InvariantCulture)
			+ separator + version.Revision.ToString(System.Globalization.CultureInfo.InvariantCulture);
	}

	public static string GetLabel()
	{
		return StringTable.Lookup(-1510121598);
	}

	public static TileBuffer<byte> CreateByteGrid(int height, int width)
	{
		return new TileBuffer<byte>(height, width, new TileBuffer<byte>.RowAllocator(DispatchBase.CreateByteRows));
	}

	public static TileBuffer<Tile> CreateRecordGrid(int height, int width)
	{
		return new TileBuffer<Tile>(height, width, new TileBuffer<Tile>.RowAllocator(DispatchBase.CreateTileRows));
	}

	/// <summary>
	/// Returns width arrays of height bytes each, so elements are indexed [column][row]; width 3,
	/// height 2 gives 3 arrays of 2 bytes.
	/// </summary>
	public static byte[][] CreateByteRows(int height, int width)
	{
		byte[][] array = new byte[width][];
		for (int i = 0; i < width; i++)
		{
			array[i] = new byte[height];
		}
		return array;
	}

	/// <summary>
	/// Same [column][row] shape as CreateByteRows, but every cell gets its own Tile, so no element
	/// is null; width 3, height 2 creates 6 Tiles.
	/// </summary>
	private static Tile[][] CreateTileRows(int height, int width)
	{
		Tile[][] array = new Tile[width][];
		for (int i = 0; i < width; i++)
		{
			array[i] = new Tile[height];
			for (int j = 0; j < height; j++)
			{
				array[i][j] = new Tile();
			}
		}
		return array;
	}

	public void ApplyReadyState()
	{
		ReadContext readContext;
		if (IsReady())
		{
			this.State = DispatchBase.ConnectionState.Ready;
			// Only a ReadContext has a Pending value to drop once the dispatcher reports ready.
			readContext = (this as ReadContext);
			if (readContext != null)
			{
				readContext.Pending = null;
			}
		}
		else
		{
			this.State = DispatchBase.ConnectionState.NotReady;
		}
	}

	public void ClearState()
	{
		this.State = DispatchBase.ConnectionState.None;
	}

	public void Start(ErrorCode code)
	{
		// Passes an empty array rather than null, so the sink always receives an argument list.
		this.StartCommand((int)code, new object[0]);
	}

	public void StartWithArgs(ErrorCode code, object[] args)
	{
		this.StartCommand((int)code, args);
	}

	/// <summary>
	/// CommandId and Arguments must be set before Execute, which runs with whatever the sink holds.
	/// Sink must already be assigned.
	/// </summary>
	public void StartCommand(int command, object[] args)
	{
		this.Sink.CommandId = command;
		this.Sink.Arguments = args;
		this.Sink.Execute();
	}

	public void Stop(ErrorCode code)
	{
		this.StopCommand((int)code, new object[0]);
	}

	public void StopWithArgs(ErrorCode code, object[] args)
	{
		this.StopCommand((int)code, args);
	}

	public void StopCommand(int command, object[] args)
	{
		this.Sink.CommandId = command;
		this.Sink.Arguments = args;
		// Stop always dispatches to target -1; Invoke passes the caller's target instead.
		this.Sink.Dispatch(-1);
	}

	public void Invoke(int target, ErrorCode code)
	{
		this.InvokeCommand(target, (int)code, new object[0]);
	}

	public void InvokeWithArgs(int target, ErrorCode code, object[] args)
	{
		this.InvokeCommand(target, (int)code, args);
	}

	public void InvokeCommand(int target, int command, object[] args)
	{
		this.Sink.CommandId = command;
		this.Sink.Arguments = args;
		this.Sink.Dispatch(target);
	}

	public abstract bool IsReady();
}
