/*
 * Wraps one float as a ValueBase with three equal components, and stores a normalized copy that
 * both Equals and GetHashCode use, so equal instances hash alike.
 */
using System;

/**
 * A single value, passed to the base as three equal components.
 */
internal sealed class UnitScalar
    : ValueBase
{
    private float value;

    public UnitScalar(
        float value)
        : base(1, value, value, value)
    {
        this.value = ValueBase.Normalize(value);
    }

    public static readonly UnitScalar Zero = new UnitScalar(0.0f);
    public static readonly UnitScalar One = new UnitScalar(1.0f);

    public float GetValue()
    {
        return value;
    }

    public override bool Equals(
        object obj)
    {
        if (!(obj is UnitScalar))
            return false;

        UnitScalar that = (UnitScalar)obj;
		// Only the normalized field is compared, not the base's components.
		return that.value == this.value;
	}

    public override int GetHashCode()
    {
        return value.GetHashCode();
    }
}
