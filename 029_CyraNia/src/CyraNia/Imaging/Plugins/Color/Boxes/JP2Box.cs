/*
 * Reads a box header from an IIntegerSink, keeps the box's offsets, and maps numeric box types to
 * names through the nested BoxNameTable. The constructor passes the offset to the sink, reads the
 * length and then the type, and derives where the content starts and where the box ends. The name
 * table is filled once in its static constructor.
 */
namespace CyraNia.Imaging.Plugins.Color.Boxes
{
    using System;
    using System.Collections;
    using CyraNia.Imaging.Plugins.Icc;

    internal abstract partial class JP2Box
    {
        public static readonly string LineSeparator = System.Environment.NewLine;
        public static int BoxType;

        public static string GetTypeName(int boxType)
        {
            var type = boxType;
            return JP2Box.BoxNameTable.vsp(type);
        }

        /// <summary>
        /// The lookup key is the static BoxType field, which is shared by every JP2Box.
        /// </summary>
        public virtual string DescribeType() => JP2Box.BoxNameTable.vsp(BoxType);

        public int Length;

        protected internal IIntegerSink Output;

        protected internal int Type;

        protected internal int EndOffset;

        protected internal int ContentOffset;

        public JP2Box(IIntegerSink output, int offset)
        {
            Output = output;
            // WriteValue must come first, and the length must be read before the type. Swapping
            // the two reads would mix up Length and Type.
            Output.WriteValue(offset);
            Length = Output.ReadInt();
            Type = Output.ReadInt();
            // Content starts after the 8 bytes of length and type. For example, offset 100 and
            // Length 20 give ContentOffset 108 and EndOffset 120.
            ContentOffset = offset + 8;
            EndOffset = offset + Length;
            // In the JPEG 2000 box format, a length of 1 means an extended length field follows.
            // This constructor throws DecodeException2 instead of reading it.
            if (Length == 1)
            {
                throw new DecodeException2(StringTable.Lookup(-1510089253));
            }
        }

        [System.Serializable]
        protected internal sealed partial class BoxNameTable : System.Collections.Hashtable
        {
            private static Hashtable names;

            static BoxNameTable()
            {
                // The synchronized table is created before the nineteen registrations below.
                names = Hashtable.Synchronized(new Hashtable());
                vsp(1651532643, StringTable.Lookup(-1510088755));
                vsp(1919251299, StringTable.Lookup(-1510088722));
                vsp(1667523942, StringTable.Lookup(-1510088949));
                vsp(1668246642, StringTable.Lookup(-1510088908));
                vsp(1668112752, StringTable.Lookup(-1510088873));
                vsp(1785737827, StringTable.Lookup(-1510088845));
                vsp(1919251300, StringTable.Lookup(-1510089069));
                vsp(1718909296, StringTable.Lookup(-1510089036));
                vsp(1768449138, StringTable.Lookup(-1510089000));
                vsp(1685074537, StringTable.Lookup(-1510089021));
                vsp(1785737832, StringTable.Lookup(-1510088989));
                vsp(1783636000, StringTable.Lookup(-1510089196));
                vsp(1885564018, StringTable.Lookup(-1510089156));
                vsp(1919251232, StringTable.Lookup(-1510089182));
                vsp(1970433056, StringTable.Lookup(-1510089129));
                vsp(1970628964, StringTable.Lookup(-1510089151));
                vsp(1969843814, StringTable.Lookup(-1510089104));
                vsp(1969451892, StringTable.Lookup(-1510089116));
                vsp(2020437024, StringTable.Lookup(-1510089336));
            }
        }
    }
}
