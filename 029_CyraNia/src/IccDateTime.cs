/*
 * Holds six 16-bit values, writes them to a stream as a fixed 12-byte record with each value high
 * byte first, and formats them as text with date-like separators.
 */
using System;
using System.IO;
using System.Net;

internal sealed class IccDateTime {
/// <summary>
/// Six shorts of two bytes each, matching the 12 bytes that Save writes.
/// </summary>
public static readonly int RecordSize = 12 ;

public short FirstValue ;

public short SecondValue ;

public short ThirdValue ;

public short FourthValue ;

public short FifthValue ;

public short SixthValue ;

public IccDateTime ( short firstValue , short secondValue , short thirdValue , short fourthValue , short fifthValue , short sixthValue ) {
FirstValue = firstValue ;
SecondValue = secondValue ;
ThirdValue = thirdValue ;
FourthValue = fourthValue ;
FifthValue = fifthValue ;
SixthValue = sixthValue ; }

/// <summary>
/// Writes the six fields in declaration order, each short high byte first as ReadPrimaryShorts reads it.
/// </summary>
public void Save ( FileStream stream ) {
stream . Write ( BitConverter . GetBytes ( IPAddress . HostToNetworkOrder ( FirstValue ) ) , 0 , 2 ) ;
stream . Write ( BitConverter . GetBytes ( IPAddress . HostToNetworkOrder ( SecondValue ) ) , 0 , 2 ) ;
stream . Write ( BitConverter . GetBytes ( IPAddress . HostToNetworkOrder ( ThirdValue ) ) , 0 , 2 ) ;
stream . Write ( BitConverter . GetBytes ( IPAddress . HostToNetworkOrder ( FourthValue ) ) , 0 , 2 ) ;
stream . Write ( BitConverter . GetBytes ( IPAddress . HostToNetworkOrder ( FifthValue ) ) , 0 , 2 ) ;
stream . Write ( BitConverter . GetBytes ( IPAddress . HostToNetworkOrder ( SixthValue ) ) , 0 , 2 ) ; }

/// <summary>
/// Joins the values as first-second-thirdTfourth:fifth:sixth with no zero padding, so a value of 5
/// prints as "5" rather than "05" and the text length varies.
/// </summary>
public override string ToString ( ) {
string [ ] parts = new string [ 11 ] ;
parts [ 0 ] = Convert . ToString ( FirstValue ) ;
parts [ 1 ] = "-" ;
parts [ 2 ] = Convert . ToString ( SecondValue ) ;
parts [ 3 ] = "-" ;
parts [ 4 ] = Convert . ToString ( ThirdValue ) ;
parts [ 5 ] = "T" ;
parts [ 6 ] = Convert . ToString ( FourthValue ) ;
parts [ 7 ] = ":" ;
parts [ 8 ] = Convert . ToString ( FifthValue ) ;
parts [ 9 ] = ":" ;
parts [ 10 ] = Convert . ToString ( SixthValue ) ;
return string . Concat ( parts ) ; } }
