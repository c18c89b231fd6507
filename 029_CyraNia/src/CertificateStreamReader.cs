/*
 * Reads certificates one per call from a stream, using the text block reader or a BER parser
 * depending on the first byte. When a parsed structure is a container, its inner certificate set
 * is cached in certificateSet. Later calls on the same stream then return that set's elements in
 * order without reading the stream. currentStream, certificateSet and setIndex are shared across
 * calls, so one instance should read one stream at a time, and passing a different stream discards
 * any pending set. ReadAllCertificates repeats ReadCertificate until it returns null.
 */
using System;

internal sealed class CertificateStreamReader
{

    private readonly bool strict;



    /// <summary>
    /// Inner set of a container structure, or null when no set is pending.
    /// </summary>
    private SequenceValue certificateSet;



    /// <summary>
    /// Index of the next element of certificateSet to return; reset to 0 whenever the set is
    /// cleared or replaced.
    /// </summary>
    private int setIndex;

    /// <summary>
    /// Stream the pending set was read from, compared by reference on each ReadCertificate call.
    /// </summary>
    private System.IO.Stream currentStream;



    public CertificateStreamReader(bool strictParsing)
    {
        strict = strictParsing;
    }

    private static readonly MarkedBlockReader PemReader = new MarkedBlockReader(StringTable.fvc(-1510400633));



    private CertificateHolder ReadMarkedCertificate(System.IO.Stream input)
    {
        var w = PemReader.ReadBlock(input);
        if (w != null)
        {
            return CreateCertificate(CertificateData.vrg(w));
        }
        return null;
    }

    private CertificateHolder ReadEncodedCertificate(BerParser parser)
    {
        var w = (ContentInfo2)parser.rno();
        // Only a structure with more than one element can be a container: element 0 must equal
        // KnownOids.mta and element 1 holds the set.
        if (w.__n5300fce29f38d00420efbe43() > 1)
        {
            if (w.__n6150f7d39717e7ab5cac385f(0) is Document && w.__n6150f7d39717e7ab5cac385f(0).Equals(KnownOids.mta))
            {
                certificateSet = SequenceReader.oni(ContentInfo2.syi(w.__n6150f7d39717e7ab5cac385f(1), true)).onk();
                // Returns the first set element right away and leaves the rest for later calls; an
                // empty set yields null here.
                return ReadNextFromSet();
            }
        }
        return CreateCertificate(CertificateData.vrg(w));
    }

    private CertificateHolder ReadNextFromSet()
    {
        if (certificateSet == null || setIndex >= certificateSet.__n20e2cecc9bef21834ae10aca())
        {
            return null;
        }
        // The post-increment reads the current element and then advances, so a 3-element set gives
        // indexes 0, 1, 2 and then null.
        return CreateCertificate(CertificateData.vrg(certificateSet.__n2d931b6109728ccf4301c112(setIndex++)));
    }


    protected CertificateHolder CreateCertificate(CertificateData data)
    {
        return new CertificateHolder(data);
    }

    public CertificateHolder ReadFromBytes(byte[] input)
    {
        // A fresh MemoryStream never equals currentStream, so any cached set is dropped and only
        // one certificate is returned, even if the bytes hold a set.
        return ReadCertificate(new System.IO.MemoryStream(input, false));
    }

    public System.Collections.ICollection ReadAllFromBytes(byte[] input)
    {
        return ReadAllCertificates(new System.IO.MemoryStream(input, false));
    }

    public CertificateHolder ReadCertificate(System.IO.Stream input)
    {
        if (input == null)
        {
            throw new System.ArgumentNullException(StringTable.fvc(-1509978184));
        }
        else if (!input.CanRead)
        {
            throw new System.ArgumentException(StringTable.fvc(-1510400763), StringTable.fvc(-1509978184));
        }

        if (currentStream == null)
        {
            currentStream = input;
            certificateSet = null;
            setIndex = 0;
        }
        else if (currentStream != input)
        {
            currentStream = input;
            certificateSet = null;
            setIndex = 0;
        }

        try
        {
            // While a set is pending the stream is not read; once the set is used up it is cleared
            // and null is returned, which ends ReadAllCertificates even if the stream has more
            // data.
            if (certificateSet != null)
            {
                if (setIndex != certificateSet.__n20e2cecc9bef21834ae10aca())
                {
                    return ReadNextFromSet();
                }
                certificateSet = null;
                setIndex = 0;
                return null;
            }

            var stream = new PushbackStream2(input);
            // The first byte is read and pushed back so the chosen reader still sees the whole
            // input; a negative value means the stream is at its end.
            var firstByte = stream.ReadByte();
            if (firstByte < 0)
            {
                return null;
            }

            stream.PushBack(firstByte);

            // 48 (0x30) is the tag byte of an ASN.1 SEQUENCE; any other first byte goes to the
            // text block reader.
            if (firstByte != 48)
            {

                return ReadMarkedCertificate(stream);
            }

            var aSN1InputStream = strict ? new StrictBerParser(stream) : new BerParser(stream);

            return ReadEncodedCertificate(aSN1InputStream);
        }
        catch (DecodeException e)
        {
            throw e;
        }
        catch (System.Exception e)
        {
            // Any other failure is rethrown as a DecodeException carrying the exception's full
            // text.
            throw new DecodeException(e.ToString());
        }
    }

    public System.Collections.ICollection ReadAllCertificates(System.IO.Stream input)
    {
        // A stream that yields nothing gives an empty list rather than null.
        System.Collections.IList array = new System.Collections.ArrayList();
        CertificateHolder o;
        while ((o = ReadCertificate(input)) != null)
        {
            array.Add(o);
        }
        return array;
    }
}
