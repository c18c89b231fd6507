using System;

internal sealed class PrivateKeyGenerator : KeyGeneratorBase
{
	private KeyParameters parameters;
	
	public void Init(KeyHolder holder)
	{
		if (holder == null)
		{
			throw new ArgumentNullException(StringTable.Get(-1510205753));
		}
		parameters = (KeyParameters)holder;
	}
	
	public KeyPair GenerateKeyPair()
	{
		DomainParameters domain = parameters.GetDomainParameters();
		BuildOptions random = parameters.GetBaseKey();
		BigNumber q = domain.GetQ();
		BigNumber x;
		// Candidates are redrawn until x lies in 1 to q-1; zero and values at or above the group
		// order are rejected.
		do
		{
			// Each candidate is drawn with the bit length of q, so every value below q can occur.
			x = new BigNumber(q.BitLength(), (Random)random);
		}
		while (x.SignValue() == 0 || x.CompareTo(q) >= 0);
		// The public value is g to the power x, modulo p, and both halves share the same domain.
		return new KeyPair(new PublicKeyInfo(domain.GetG().ModPow(x, domain.GetP()), domain), new PrivateKeyInfo(x, domain));
	}
}
