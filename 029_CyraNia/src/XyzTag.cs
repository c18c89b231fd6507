/*
 * Reads three four-byte values from a tag's byte range into X, Y and Z, converts between doubles
 * and 16.16 fixed-point numbers, and writes the three values back four bytes each.
 */
using System;
using System.IO;
using CyraNia.Imaging.Plugins.Icc;

internal class XyzTag : IccBase {
public long X ;

public long Y ;

public long Z ;

/// <summary>
/// The three values sit 8, 12 and 16 bytes past the tag's start, so the tag needs at least 20 bytes
/// from offset.
/// </summary>
protected internal XyzTag ( int signature , byte [ ] data , int offset , int length ) : base ( signature , data , offset , length ) {
long long0 = ICCProfile . ReadBigEndianInt ( data , offset + 8 ) ;
X = long0 ;

long long1 = ICCProfile . ReadBigEndianInt ( data , offset + 12 ) ;
Y = long1 ;
long long2 = ICCProfile . ReadBigEndianInt ( data , offset + 16 ) ;
Z = long2 ; }

/// <summary>
/// Scales by 65536 and rounds to nearest with halves going up: 0.5 gives 32768 and 1.0 gives 65536.
/// </summary>
public static long ToFixed16 ( double value ) {
return ( long ) Math . Floor ( value * 65536.0 + 0.5 ) ; }

/// <summary>
/// Reverses ToFixed16 without rounding, so 98304 gives 1.5.
/// </summary>
public static double FromFixed16 ( long value ) {
return value / 65536.0 ; }

public override string ToString ( ) {
string [ ] parts = new string [ 9 ] ;
parts [ 0 ] = "MatrixContainer:(type:" ;
parts [ 1 ] = base . ToString ( ) ;
parts [ 2 ] = ",X:" ;
parts [ 3 ] = X . ToString ( ) ;
parts [ 4 ] = ",Y:" ;
parts [ 5 ] = Y . ToString ( ) ;
parts [ 6 ] = ",Z:" ;
parts [ 7 ] = Z . ToString ( ) ;
parts [ 8 ] = ")" ;
return string . Concat ( parts ) ; }

/// <summary>
/// Writes only the three values, 12 bytes in X, Y, Z order.
/// </summary>
public virtual void Save ( FileStream stream ) {
byte [ ] bytes = ICCProfile . LongToBytes ( X ) ;
byte [ ] bytes2 = ICCProfile . LongToBytes ( Y ) ;
byte [ ] bytes3 = ICCProfile . LongToBytes ( Z ) ;
Array . Reverse ( bytes ) ;
Array . Reverse ( bytes2 ) ;
Array . Reverse ( bytes3 ) ;
stream . Write ( bytes , 4 , 4 ) ;
stream . Write ( bytes2 , 4 , 4 ) ;
stream . Write ( bytes3 , 4 , 4 ) ; } }
