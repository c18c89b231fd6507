/*
 * Keeps a predictor setting on the ExecutionFrame found in the context state and handles only the
 * PREDICTOR stage, passing any other stage to the frame's next handler, or to the base behavior
 * when none exists. Setting the predictor marks field bit 66, which is the bit the stream writer
 * checks before printing predictor text.
 */
using System.IO;

internal sealed class PredictorHandler : IBitSource
{
	public override bool Process(ExecutionContext context, ProcessingStage stage, Operand[] operands)
	{
		ExecutionFrame frame = (object)context.State as ExecutionFrame;
		if (stage == ProcessingStage.PREDICTOR)
		{
			// The first operand's value is cast to the predictor kind, so operands must hold at
			// least one entry.
			frame.SetPredictor((PredictorKind)(int)operands[0].GetValue());
			context.SetFieldBit(66);
			context.Flags |= OptionFlags.DIRTYDIRECT;
			return true;
		}

		IBitSource next = frame.GetNextHandler();
		if (next != null)
		{
			return next.Process(context, stage, operands);
		}
		return base.Process(context, stage, operands);
	}

	public override Operand[] Process(ExecutionContext context, ProcessingStage stage)
	{
		ExecutionFrame frame = (object)context.State as ExecutionFrame;
		if (stage == ProcessingStage.PREDICTOR)
		{
			// A one-slot array returns the current predictor in the same shape the setter reads.
			Operand[] result = new Operand[1];
			result[0].SetValue(frame.GetPredictor());
			return result;
		}

		IBitSource next = frame.GetNextHandler();
		if (next != null)
		{
			return next.Process(context, stage);
		}
		return base.Process(context, stage);
	}

	public override void Process(ExecutionContext context, Stream stream, SerializationState state)
	{
		ExecutionFrame frame = (object)context.State as ExecutionFrame;
		if (context.IsFieldBitSet(66))
		{
			ExecutionContext.Print(stream, StringTable.Get(-1510127387), new object[0]);
			PredictorKind predictor = frame.GetPredictor();
			// Kinds outside these three cases print no name text, but the closing line still
			// prints the value.
			switch (predictor)
			{
				case PredictorKind.NONE:
					ExecutionContext.Print(stream, StringTable.Get(-1510127607), new object[0]);
					break;
				case PredictorKind.HORIZONTAL:
					ExecutionContext.Print(stream, StringTable.Get(-1510127611), new object[0]);
					break;
				case PredictorKind.FLOATINGPOINT:
					ExecutionContext.Print(stream, StringTable.Get(-1510127580), new object[0]);
					break;
			}
			ExecutionContext.Print(stream, StringTable.Get(-1510127548), new object[] { predictor, predictor });
		}

		IBitSource next = frame.GetNextHandler();
		if (next != null)
		{
			next.Process(context, stream, state);
			return;
		}
		base.Process(context, stream, state);
	}
}
