/*
 * Looks up the operation registered for each token's head and runs it, notifying listeners before
 * and after every dispatch. Handle brackets DispatchToken with NotifyBefore and NotifyAfter, so
 * listeners see every call, including null tokens and misses. The static Tracing, Verbose and
 * ReportMisses switches control only console logging.
 */
using System;
using System.Collections;

internal sealed class TokenDispatcher
{
	private PushbackStream stream;

	private Context2 context;

	private HandlerRegistry registry;

	private ArrayList listeners = new ArrayList();

	public static bool Tracing = false;

	public static bool Verbose = false;

	public static bool ReportMisses = true;

	public TokenDispatcher(Context2 context, PushbackStream stream)
	{
		this.context = context;
		this.stream = stream;
		this.registry = new HandlerRegistry(context);
	}

	/// <summary>
	/// Returns 0 when the token is null or an operation ran, and -8 when the registry has none for
	/// token.Head.
	/// </summary>
	public int Handle(SignedNumber token, int position)
	{
		this.NotifyBefore(token);
		int result = this.DispatchToken(token, position);
		this.NotifyAfter(token);
		return result;
	}

	private int DispatchToken(SignedNumber token, int position)
	{
		int result = 0;
		if (token != null)
		{
			Operation operation = this.registry.rlw(token.Head);
			if (operation != null)
			{
				operation.Dispatch(token);
				// Hits are printed only when both Tracing and Verbose are on; misses need only
				// Tracing, since ReportMisses starts true.
				if (TokenDispatcher.Tracing && TokenDispatcher.Verbose)
				{
					Console.Out.WriteLine("BasicGifDecoder.decode: extracted ContentTableID == " + token.Head + "-" + token.Digits + " with size == " + token.HasNumber.ToString());
				}
			}
			else
			{
				result = -8;
				if (TokenDispatcher.Tracing && TokenDispatcher.ReportMisses)
				{
					Console.Out.WriteLine("BasicGifDecoder.decode: could not determine table with ID == " + token.Head + "-" + token.Digits + " with size == " + token.HasNumber.ToString());
				}
			}
		}
		return result;
	}

	public void AddListener(Listener listener)
	{
		this.listeners.Add(listener);
	}

	public void RemoveListener(Listener listener)
	{
		this.listeners.Remove(listener);
	}

	private bool NotifyBefore(SignedNumber token)
	{
		foreach (Listener listener in this.listeners)
		{
			listener.__nc3e206a6842f40e16dbb0b7c(token);
		}
		return true;
	}

	private bool NotifyDispatched(SignedNumber token)
	{
		foreach (Listener listener in this.listeners)
		{
			listener.__nc3259c6cb0857e6ac054885e(token);
		}
		return true;
	}

	private bool NotifyAfter(SignedNumber token)
	{
		foreach (Listener listener in this.listeners)
		{
			listener.__n9f1438bd7e350cb4973b575b(token);
		}
		return true;
	}
}
