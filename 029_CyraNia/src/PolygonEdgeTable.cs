/// <summary>
/// Fills rectangular areas of an integer raster with a given value, per group of EdgeEntry
/// rectangles. The constructor counts entries per group; the first TryFillRow for a group runs
/// BuildSpanTable, which keeps that group's entries from osb that overlap the ClipBounds area,
/// clips them to it, and stores a SpanData plus a flag saying whether any survived. Later calls
/// skip the build through the osd flags, read box corners from the SpanData and write the value
/// into every covered cell of the raster's buffer.
/// </summary>
sealed class PolygonEdgeTable : EdgeTableBase
{
    private int[] my_xoverlays;
    private int[] my_yoverlays;
    private int[] my_xlahdes;
    private int[] my_ylahdes;
    private int[] my_howmanyoverlays;
    private SpanData[] my_grouprasters_overlays;
    private bool[] my_groupvalid;

    public PolygonEdgeTable(EdgeEntry[] overlays, int xwidth) : base(overlays, xwidth)
    {

        my_howmanyoverlays = new int[xwidth];
        my_grouprasters_overlays = new SpanData[xwidth];
        my_groupvalid = new bool[xwidth];

        int gesamt = overlays.Length;
        // Group ids index an array of xwidth slots, so a group id at or above xwidth throws
        // IndexOutOfRangeException.
        for (int i = gesamt - 1; i >= 0; i--) my_howmanyoverlays[overlays[i].group]++;
    }

    public override bool TryFillRow(IntBuffer aktuellesRaster, ClipBounds data, int position, int sammleGruppeID)
    {
        int x_pos = aktuellesRaster.gpg;
        int y_pos = aktuellesRaster.gph;

        int xwidth = aktuellesRaster.gpi;
        int yheight = aktuellesRaster.gpj;

        int x, y;
        int overlayHeap;
        int temp, temp2;

        int move1 = 0, move2 = 0, move3 = 0, rightend, ende;

        int[] databuffer = aktuellesRaster.__ne55a68c2e1c01817d7b2639d();

        if (!osd[sammleGruppeID])
        {
            BuildSpanTable(data, position, sammleGruppeID);
            osd[sammleGruppeID] = true;
        }

        // A group with no rectangle overlapping the area reports false and leaves the raster
        // untouched.
        if (!my_groupvalid[sammleGruppeID]) return (false);

        SpanData myraster = (SpanData)my_grouprasters_overlays[sammleGruppeID].__n9c4cc15b16c4ca3196fb6afc(x_pos, y_pos);

        int[] overlays_x_start = myraster.qfr;
        int[] overlays_y_start = myraster.qfs;
        int[] overlays_x_end = myraster.qft;
        int[] overlays_y_end = myraster.qfu;

        int boxes = overlays_x_start.Length - 1;

        // x_pos and y_pos become relative to the SpanData's qgk, qgl origin, so each box corner
        // minus them is in raster coordinates.
        x_pos -= myraster.qgk;
        y_pos -= myraster.qgl;

        for (x = boxes; x >= 0; x--)
        {
            // Starts clamp into 0..size and ends into -1..size-1, so a box lying wholly outside on
            // either axis has an empty range and writes nothing.
            move1 = overlays_x_start[x] - x_pos;
            if (move1 < 0) move1 = 0;
            else if (move1 >= xwidth) move1 = xwidth;

            move2 = overlays_y_start[x] - y_pos;
            if (move2 < 0) move2 = 0;
            else if (move2 >= yheight) move2 = yheight;

            rightend = overlays_x_end[x] - x_pos;
            if (rightend < 0) rightend = -1;
            else if (rightend >= xwidth) rightend = xwidth - 1;

            ende = overlays_y_end[x] - y_pos;
            if (ende < 0) ende = -1;
            else if (ende >= yheight) ende = yheight - 1;

            // The fill runs backward from the box's bottom-right cell, and after each row temp2
            // skips to the previous row's right end. With width 10 and a box at x 2..4, y 1..2:
            // the start index is 24, it writes 24, 23, 22, then subtracts 7 to reach 14 and writes
            // 14, 13, 12.
            overlayHeap = (xwidth * ende) + rightend;
            temp = rightend - move1;
            temp2 = xwidth - temp - 1;
            for (move3 = ende - move2; move3 >= 0; move3--)
            {
                for (y = temp; y >= 0; y--)
                {
                    databuffer[overlayHeap--] = position;
                }
                overlayHeap -= temp2;
            }
        }
        return true;
    }

    public override string ToString()
    {
        return StringTable.Lookup(-1510180744);
    }

    public override void BuildSpanTable(ClipBounds buffer, int mybreite, int sammleGruppeID)
    {
        int members = my_howmanyoverlays[sammleGruppeID];
        int x;

        int works_x = buffer.gwt;
        int works_y = buffer.gwu;
        int works_szanzahl = buffer.gwx;
        int works_hochzahl = buffer.gwy;

        EdgeEntry[] gHeap = osb;

        // Arrays are sized to the group's entry count and allocated anew on each call; only the
        // first members slots get filled, and that count is handed to SpanData.
        my_xoverlays = new int[members];
        my_yoverlays = new int[members];
        my_xlahdes = new int[members];
        my_ylahdes = new int[members];

        members = 0;

        for (x = gHeap.Length - 1; x >= 0; x--)
        {
            if (gHeap[x].group == sammleGruppeID)
            {


                int my_xstart = gHeap[x].left;
                int my_ystart = gHeap[x].top;

                // End coordinates are inclusive: left 90 with width 20 ends at 109.
                int my_xen = gHeap[x].width + my_xstart - 1;
                int my_yde = gHeap[x].height + my_ystart - 1;

                // check if this rect is overlapping our pic, else ignore it
                if (my_xstart <= works_x + works_szanzahl - 1 &&
                    my_ystart <= works_y + works_hochzahl - 1 &&
                    my_xen >= works_x &&
                    my_yde >= works_y)
                {

                    // Converts to coordinates relative to the area and clamps to it: for an area
                    // starting at x 100 with 50 columns, 90..109 becomes 0..9.
                    my_xstart -= works_x;
                    my_xen -= works_x;
                    my_ystart -= works_y;
                    my_yde -= works_y;

                    my_xstart = my_xstart < 0 ? 0 : my_xstart;
                    my_ystart = my_ystart < 0 ? 0 : my_ystart;
                    my_xen = my_xen > works_szanzahl - 1 ? works_szanzahl - 1 : my_xen;
                    my_yde = my_yde > works_hochzahl - 1 ? works_hochzahl - 1 : my_yde;

                    my_xoverlays[members] = my_xstart;
                    my_yoverlays[members] = my_ystart;
                    my_xlahdes[members] = my_xen;
                    my_ylahdes[members] = my_yde;

                    members++;

                }
            }
        }

        // no valid overlays -> mark it
        if (members == 0) ose = false;
        else ose = true;
        my_groupvalid[sammleGruppeID] = ose;

        my_grouprasters_overlays[sammleGruppeID] = new SpanData(buffer, my_xoverlays, my_yoverlays,
                                                               my_xlahdes, my_ylahdes, members);
    }
}
