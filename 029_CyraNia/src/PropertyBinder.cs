/// <summary>
/// Exposes typed setters that each turn a bool, int, float or MessageKind argument into a value and
/// pass it to phi, paired with a fixed MessageKind per setter. The bool setters map true to
/// BoolValue.vdf and false to BoolValue.vdg. The class also publishes thirteen static MessageKind
/// instances built from StringTable.fvc lookups. Setters keep no state of their own, so calls are
/// independent and can come in any order.
/// </summary>
internal sealed class PropertyBinder : AttributeBase {
    /// <summary>
    /// These fields are public, static and not readonly, so any code can reassign them after type
    /// initialization.
    /// </summary>
    public static MessageKind KeyOne = new MessageKind(StringTable.fvc(-1510153258));
    public static MessageKind KeyTwo = new MessageKind(StringTable.fvc(-1510153277));
    public static MessageKind KeyThree = new MessageKind(StringTable.fvc(-1510153232));
    public static MessageKind KeyFour = new MessageKind(StringTable.fvc(-1510153245));
    public static MessageKind KeyFive = new MessageKind(StringTable.fvc(-1510153444));
    public static MessageKind KeySix = new MessageKind(StringTable.fvc(-1510153458));
    public static MessageKind KeySeven = new MessageKind(StringTable.fvc(-1510153413));
    public static MessageKind KeyEight = new MessageKind(StringTable.fvc(-1510153419));
    public static MessageKind KeyNine = new MessageKind(StringTable.fvc(-1510153382));
    public static MessageKind KeyTen = new MessageKind(StringTable.fvc(-1510153398));
    public static MessageKind KeyEleven = new MessageKind(StringTable.fvc(-1510153350));
    public static MessageKind KeyTwelve = new MessageKind(StringTable.fvc(-1510153366));
    public static MessageKind KeyThirteen = new MessageKind(StringTable.fvc(-1510153573));

    public void SetFlag( bool value ) {
        phi( MessageKind.lxz, value ? BoolValue.vdf : BoolValue.vdg );
    }

    public void SetAltFlag( bool value ) {
        phi( MessageKind.lya, value ? BoolValue.vdf : BoolValue.vdg );
    }

    public void SetCount( int value ) {
        // The integer collapses to 0 or 1: SetCount(5) and SetCount(-3) both send 1, and only 0
        // sends 0.
        phi( MessageKind.lyb, new CodeMessage(value != 0 ? 1 : 0) );
    }

    public void SetRatio( float value ) {
        // Unlike SetCount, the float is forwarded unchanged in a CodeMessage.
        phi( MessageKind.lmb, new CodeMessage(value) );
    }

    public void SetAltRatio( float value ) {
        phi( MessageKind.lmc, new CodeMessage(value) );
    }

    public void SetThirdFlag( bool value ) {
        phi( MessageKind.lkd, value ? BoolValue.vdf : BoolValue.vdg );
    }

    public void SetFourthFlag( bool value ) {
        phi( MessageKind.mej, value ? BoolValue.vdf : BoolValue.vdg );
    }

    public void SetKey( MessageKind value ) {
        // The MessageKind itself is the payload here, so any instance, including the static fields
        // above, can be passed.
        phi( MessageKind.llr, value );
    }
}
