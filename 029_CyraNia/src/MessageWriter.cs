/*
 * Writes one object to a stream. It may first rewrite its own entries for a security object taken
 * from the context, then writes the header through __n6d3e33161d4c536cf5126850, then pii, the body
 * and pij. The body comes from pid through optional ble and ka layers, or else from pic or phn.
 */
using System;
using System.IO;

#pragma warning disable 1591

internal sealed class MessageWriter : GlyphBase
{
    public override void WriteContent(Context context, Stream stream)
    {
        if (pid != null && pia)
        {
            phi(MessageKind.lrb, MessageKind.lrq);
        }

        gz security = null;
        if (context != null)
        {
            security = context.xoe();
        }

        // Security is dropped when the lrb entry is loa itself, or a vector whose zky() is false
        // and whose first element is loa.
        if (security != null)
        {
            GlyphReference filter = ygu(MessageKind.lrb);
            if (filter != null)
            {
                if (MessageKind.loa.Equals(filter))
                {
                    security = null;
                }
                else if (filter.phw())
                {
                    EncodableVector filters = (EncodableVector)filter;
                    if (!filters.zky())
                    {
                        if (MessageKind.loa.Equals(filters.vdc(0)))
                        {
                            security = null;
                        }
                    }
                }
            }
        }

        // When security.fch() is true, lrb and lol are replaced by matching vectors: loa with its
        // TextData parameters, then lrq with a new akf when pia is set, so entries line up by
        // index.
        if (security != null && security.fch())
        {
            EncodableVector filterNames = new EncodableVector();
            EncodableVector decodeParams = new EncodableVector();
            AttributeBase parameters = new AttributeBase();
            parameters.phi(MessageKind.TextData, MessageKind.mcy);
            filterNames.__n3af11667d2ab505573fac8bf(MessageKind.loa);
            decodeParams.__n3af11667d2ab505573fac8bf(parameters);
            if (pia)
            {
                filterNames.__n3af11667d2ab505573fac8bf(MessageKind.lrq);
                decodeParams.__n3af11667d2ab505573fac8bf(new akf());
            }

            phi(MessageKind.lrb, filterNames);
            phi(MessageKind.lol, decodeParams);
        }

        // lvh is replaced by security.fcg(value) only while the header is written, then restored;
        // with lvh 100, the header holds fcg(100) and lvh is 100 again afterwards.
        GlyphReference length = ygu(MessageKind.lvh);
        if (security != null && length != null && length.pht())
        {
            int lengthValue = ((CodeMessage)length).mhz();
            phi(MessageKind.lvh, new CodeMessage(security.fcg(lengthValue)));
            __n6d3e33161d4c536cf5126850(context, stream);
            phi(MessageKind.lvh, length);
        }
        else
        {
            __n6d3e33161d4c536cf5126850(context, stream);
        }

        stream.Write(pii, 0, pii.Length);
        if (pid != null)
        {
            pih = 0;
            ka compressStream = null;
            bld counter = new bld(stream);
            ble encryptStream = null;
            Stream output = counter;
            // Layers stack outward: bld on stream, ble on bld, ka on top, so bytes from pid pass
            // ka, then ble, then bld.
            if (security != null)
            {
                output = encryptStream = security.fcg(output);
            }

            if (pia)
            {
                output = compressStream = new ka(output, pib);
            }

            // Copies pid in 4192-byte chunks until Read returns zero or less, adding each count to
            // pih.
            byte[] chunk = new byte[4192];
            while (true)
            {
                int read = pid.Read(chunk, 0, chunk.Length);
                if (read <= 0)
                {
                    break;
                }

                output.Write(chunk, 0, read);
                pih += read;
            }

            // ka writes into ble, so it is finished first and its remaining output can still reach
            // ble before ble finishes.
            if (compressStream != null)
            {
                compressStream.fsx();
            }

            if (encryptStream != null)
            {
                encryptStream.sqz();
            }

            pif = counter.sqr();
        }
        else if (security == null)
        {
            if (pic != null)
            {
                pic.WriteTo(stream);
            }
            else
            {
                stream.Write(phn, 0, phn.Length);
            }
        }
        else
        {
            // With security active and no pid, the whole body goes through one security.fch call,
            // using pic's bytes when pic is set.
            byte[] data;
            if (pic != null)
            {
                data = security.fch(pic.ToArray());
            }
            else
            {
                data = security.fch(phn);
            }

            stream.Write(data, 0, data.Length);
        }

        stream.Write(pij, 0, pij.Length);
    }
}
