/*
 * Serves one component's samples as a series of rectangular blocks. On the first NextBlock call
 * for a component, it reads every source row into one buffer and runs TransformTree over that
 * buffer in place. It then walks the leaves of the component's TileBlock tree with NextTile,
 * handing out one grid cell per call, using the cell counts that ComputeCellGrid stored on each
 * leaf. Per-component state lives in the parallel arrays buffers, activeTiles, columnIndex and
 * rowIndex, which the reset methods clear together. ReadBlockInto wraps NextBlock and copies each
 * block into a compact array of its own.
 */
using System;

internal sealed class ComponentTileSource : TileSourceBase {
    /// <summary>
    /// Set at the start of NextBlock and ReadBlockInto. It picks int or float buffers and blocks,
    /// and the matching branch of TransformTile.
    /// </summary>
    private bool integerMode;
    /// <summary>
    /// Cache indexed [tile][component]. GetTile fills it on demand, and the reset methods leave it
    /// in place.
    /// </summary>
    private TileBlock[][] tiles;
    private IMutable source;
    private int originX;
    private int originY;
    private Dimensions2 dimensions;
    private ConfiguredGrid grid;
    private PrecinctIndexer precinctIndexer;
    private CodeBlockIndexer codeBlockIndexer;
    /// <summary>
    /// Holds the whole transformed component, one buffer per component. Null means NextBlock must
    /// rebuild it.
    /// </summary>
    private CellValue[] buffers;
    /// <summary>
    /// Column and row of the last cell handed out in the active leaf. A column of -1 means no cell
    /// has been handed out yet.
    /// </summary>
    private int[] columnIndex;
    private int[] rowIndex;
    /// <summary>
    /// Leaf currently being split into blocks, per component. It is null before the first block and
    /// after the walk ends.
    /// </summary>
    internal TileBlock[] activeTiles;
    internal Cell currentGrid;

    public ComponentTileSource(IMutable source, CodingParameters parameters, int originX, int originY) :
        base(source) {
        this.source = source;
        this.originX = originX;
        this.originY = originY;
        dimensions = parameters.scp;
        grid = parameters.scn;
        precinctIndexer = parameters.sda;
        codeBlockIndexer = parameters.scx;

        int componentCount = ((IReadableSource)source).Length();
        int tileCount = source.Flush();

        activeTiles = new TileBlock[componentCount];
        buffers = new CellValue[componentCount];

        tiles = new TileBlock[tileCount][];
        for (int i = 0; i < tileCount; i++) {
            tiles[i] = new TileBlock[componentCount];
        }

        columnIndex = new int[componentCount];
        rowIndex = new int[componentCount];
    }

    public override int GetOriginX() {
        return originX;
    }

    public override int GetOriginY() {
        return originY;
    }

    public override int GetPadding(int component) {
        return Constants.gxf;
    }

    public override int GetSampleCount(int tile, int component) {
        return (int)((CellGrid)dimensions).__n0ce5366945eaa0935fc2ddaf(tile, component);
    }

    public override int GetOffset(int tile, int component) {
        return 0;
    }

    public override Cell2[] GetPrimaryCells(int tile, int component) {
        return grid.GetPrimaryCells(tile, component);
    }

    public override Cell2[] GetSecondaryCells(int tile, int component) {
        return grid.GetSecondaryCells(tile, component);
    }

    public override bool HasData(int tile, int component) {
        return grid.IsCellEmpty(tile, component);
    }

    public override int GetBandIndex(int component) {
        return source.__n75d54b9f1cfa50877febb83e(component);
    }

    public override CodeValue NextBlock(int component, CodeValue block) {
        // This must come before anything is allocated below, because both the buffer type and the
        // block type follow it.
        integerMode = grid.GetSingleValue(CachedResult, component) == 3;

        // The buffer is built once per pass over a component. It is rebuilt after the walk ends or
        // after a reset clears it.
        if (buffers[component] == null) {
            int width = ReadByte(CachedResult, component);
            int height = ReadUInt16(CachedResult, component);
            CellValue line;

            if (integerMode) {
                buffers[component] = new IntBuffer(0, 0, width, height);
                line = new IntBuffer();
            } else {
                buffers[component] = new DenseMatrix(0, 0, width, height);
                line = new DenseMatrix();
            }

            // Rows are read one at a time through a one-row line object and packed back to back,
            // so row r starts at r * width in the buffer.
            object data = buffers[component].GetData();
            int x = Available(component);
            line.X = x;
            line.Width = width;
            line.Height = 1;

            int y = Length(component);
            for (int row = 0; row < height; row++, y++) {
                line.Y = y;
                line.X = x;
                line = source.__n75d54b9f1cfa50877febb83e(line, component);
                Array.Copy((Array)line.GetData(), line.Offset, (Array)data, row * width, width);
            }

            // The transform runs in place before any block is handed out, so every block of this
            // pass sees transformed samples.
            TransformTree(buffers[component], GetTile(CachedResult, component), component);
            activeTiles[component] = NextTile(component);
            // Starting at -1 makes the first increment in the loop below land on column 0.
            columnIndex[component] = -1;
            rowIndex[component] = 0;
        }

        // Cells advance row by row within a leaf. A leaf with zero counts is passed over at once:
        // column 0 wraps to row 1, and 1 is not below 0.
        while (true) {
            currentGrid = activeTiles[component].gwq;
            columnIndex[component]++;
            if (columnIndex[component] == currentGrid.glq) {
                columnIndex[component] = 0;
                rowIndex[component]++;
            }
            if (rowIndex[component] < currentGrid.glr) {
                break;
            }

            activeTiles[component] = NextTile(component);
            columnIndex[component] = -1;
            rowIndex[component] = 0;

            // This is the end of the component. Dropping the buffer makes the next call read and
            // transform the source again.
            if (activeTiles[component] == null) {
                buffers[component] = null;
                return null;
            }
        }

        // Origin terms by gws: 0 keeps both, 1 clears X, 2 clears Y, 3 clears both. This table
        // matches the one in ComputeCellGrid; if they differ, block edges and cell counts
        // disagree.
        int limitX = originX;
        int limitY = originY;
        switch (activeTiles[component].gws) {
        case 0:
            break;
        case 1:
            limitX = 0;
            break;
        case 2:
            limitY = 0;
            break;
        case 3:
            limitX = 0;
            limitY = 0;
            break;
        default:
            throw new ApplicationException(StringTable.Lookup(-1510082199));
        }

        // A null block is replaced by a new one whose type matches integerMode. A block that is
        // passed in is reused and overwritten.
        if (block == null) {
            if (integerMode) {
                block = new IntBlock();
            } else {
                block = new FloatBlock();
            }
        }

        int column = columnIndex[component];
        int row2 = rowIndex[component];
        TileBlock tile = activeTiles[component];

        block.eet = column;
        block.eeu = row2;
        block.eev = tile;

        // Index of the lattice cell, anchored at the origin, that holds the leaf's first sample.
        // Example: gwt 5, limitX 0 and gwz 4 give (5 + 4) / 4 - 1 = 1.
        int firstX = (tile.gwt - limitX + tile.gwz) / tile.gwz - 1;
        int firstY = (tile.gwu - limitY + tile.gxa) / tile.gxa - 1;

        // The first column starts at the leaf's own edge. Later columns start on lattice lines,
        // moved into buffer coordinates by gwv; in the example, column 1 starts at 2 * 4 - 5 = 3
        // past gwv.
        if (column == 0) {
            block.eer = tile.gwv;
        } else {
            block.eer = (firstX + column) * tile.gwz - (tile.gwt - limitX) + tile.gwv;
        }

        if (row2 == 0) {
            block.ees = tile.gww;
        } else {
            block.ees = (firstY + row2) * tile.gxa - (tile.gwu - limitY) + tile.gww;
        }

        // Inner columns end on the next lattice line, and the last column ends at the leaf edge.
        // With gwx 10 and three columns, the widths are 3, 4 and 3, which sum to gwx.
        if (column < currentGrid.glq - 1) {
            block.eew = (firstX + column + 1) * tile.gwz - (tile.gwt - limitX) + tile.gwv - block.eer;
        } else {
            block.eew = tile.gwv + tile.gwx - block.eer;
        }

        if (row2 < currentGrid.glr - 1) {
            block.eex = (firstY + row2 + 1) * tile.gxa - (tile.gwu - limitY) + tile.gww - block.ees;
        } else {
            block.eex = tile.gww + tile.gwy - block.ees;
        }

        block.efb = 1f;
        // eey is the block's top-left offset in the buffer and eez is its row stride, so sample
        // (c, r) of the block lies at eey + r * eez + c.
        block.eey = block.ees * buffers[component].Width + block.eer;
        block.eez = buffers[component].Width;
        block.__ne6eacae584252f869b3a2bb6(buffers[component].GetData());
        return block;
    }

    public override CodeValue ReadBlockInto(int component, CodeValue block) {
        integerMode = grid.GetSingleValue(CachedResult, component) == 3;

        // The block's old array is taken before NextBlock sets the block's data to the component
        // buffer, so that array can be reused as the copy target.
        object target = null;
        if (block != null) {
            target = block.__ne6eacae584252f869b3a2bb6();
        }

        block = NextBlock(component, block);
        if (block == null) {
            return null;
        }

        // The old array is kept only if it holds at least eew * eex values; otherwise a new one is
        // made.
        if (integerMode) {
            int[] ints = (int[])target;
            if (ints == null || ints.Length < block.eew * block.eex) {
                target = new int[block.eew * block.eex];
            }
        } else {
            float[] floats = (float[])target;
            if (floats == null || floats.Length < block.eew * block.eex) {
                target = new float[block.eew * block.eex];
            }
        }

        object data = block.__ne6eacae584252f869b3a2bb6();
        int width = block.eew;
        // Rows are copied from last to first. Each step moves the source back by the buffer stride
        // and the destination back by the block width, until row 0 is done.
        int destination = width * (block.eex - 1);
        int start = block.eey + (block.eex - 1) * block.eez;

        while (destination >= 0) {
            Array.Copy((Array)data, start, (Array)target, destination, width);
            destination -= width;
            start -= block.eez;
        }

        // The block now addresses its own compact array, with offset 0 and a stride equal to its
        // width.
        block.__ne6eacae584252f869b3a2bb6(target);
        block.eey = 0;
        block.eez = width;
        return block;
    }

    public override int GetComponentIndex(int tile, int component) {
        return grid.GetSingleValue(tile, component);
    }

    /// <summary>
    /// Walks the tree without recursion and returns the next node whose gwm is false, or null once
    /// the walk leaves the tree. With no active leaf, it starts at the root and returns the root
    /// itself if its gwm is false.
    /// </summary>
    private TileBlock NextTile(int component) {
        bool descending = true;
        TileBlock node = activeTiles[component];

        if (node == null) {
            node = GetTile(CachedResult, component);
            if (!node.gwm) {
                return node;
            }
        }

        do {
            if (node == null) {
                break;
            }

            if (!node.gwm) {
                // From a leaf, gwn picks which node reached through __n6f7baa691d310865902af9de
                // comes next. For gwn 1 to 3 the walk then descends; for gwn 0 it moves to that
                // node itself and climbs.
                switch (node.gwn) {
                case 3:
                    node = (TileBlock)((ClipBounds)node).__n6f7baa691d310865902af9de().__n43a9b4d13f1d6329c665b7e1();
                    descending = true;
                    continue;
                case 2:
                    node = (TileBlock)((ClipBounds)node).__n6f7baa691d310865902af9de().__nfbbe0ded57f508444ab5f04e();
                    descending = true;
                    continue;
                case 1:
                    node = (TileBlock)((ClipBounds)node).__n6f7baa691d310865902af9de().__n822491463b1f14507b2484dc();
                    descending = true;
                    continue;
                case 0:
                    node = (TileBlock)((ClipBounds)node).__n6f7baa691d310865902af9de();
                    descending = false;
                    continue;
                default:
                    continue;
                }
            }

            // When descending into a node with gwm set, the walk takes its
            // __n99d29ca787dcf6c931a2eeb2 node. When climbing, it uses gwn as for a leaf, and gwn
            // 0 climbs one more level.
            if (descending) {
                node = (TileBlock)node.__n99d29ca787dcf6c931a2eeb2();
            } else {
                switch (node.gwn) {
                case 3:
                    node = (TileBlock)((ClipBounds)node).__n6f7baa691d310865902af9de().__n43a9b4d13f1d6329c665b7e1();
                    descending = true;
                    continue;
                case 2:
                    node = (TileBlock)((ClipBounds)node).__n6f7baa691d310865902af9de().__nfbbe0ded57f508444ab5f04e();
                    descending = true;
                    continue;
                case 1:
                    node = (TileBlock)((ClipBounds)node).__n6f7baa691d310865902af9de().__n822491463b1f14507b2484dc();
                    descending = true;
                    continue;
                case 0:
                    break;
                default:
                    continue;
                }

                node = (TileBlock)((ClipBounds)node).__n6f7baa691d310865902af9de();
                descending = false;
            }
        } while (node != null && node.gwm);

        return node;
    }

    /// <summary>
    /// Pre-order over nodes with gwm set: each node is transformed before its four child-side
    /// nodes, and all of them write into the same buffer. Nodes whose gwm is false stop the
    /// recursion.
    /// </summary>
    private void TransformTree(CellValue buffer, TileBlock node, int component) {
        if (!node.gwm) {
            return;
        }

        TransformTile(buffer, node, component);
        TransformTree(buffer, (TileBlock)node.__n99d29ca787dcf6c931a2eeb2(), component);
        TransformTree(buffer, (TileBlock)node.__n43a9b4d13f1d6329c665b7e1(), component);
        TransformTree(buffer, (TileBlock)node.__nfbbe0ded57f508444ab5f04e(), component);
        TransformTree(buffer, (TileBlock)((ClipBounds)node).__n822491463b1f14507b2484dc(), component);
    }

    private void TransformTile(CellValue buffer, TileBlock node, int component) {
        if (node.gwx == 0 || node.gwy == 0) {
            return;
        }

        int x0 = node.gwv;
        int y0 = node.gww;
        int width = node.gwx;
        int height = node.gwy;
        // The stride equals the buffer width, read the same way NextBlock read it when sizing the
        // buffer.
        int stride = ReadByte(CachedResult, component);
        ReadUInt16(CachedResult, component);
        int offset;

        if (integerMode) {
            // One scratch line of max(width, height) serves both the column pass and the row pass.
            int[] line = new int[Math.Max(width, height)];
            int[] data = ((IntBuffer)buffer).__ne55a68c2e1c01817d7b2639d();

            // The column pass runs first. Each column is copied to the scratch line, and gxm
            // writes two parts back into that column, the second starting part-way down. With an
            // even gwu, (height + 1) / 2 rows come first, so height 5 splits 3 and 2; with an odd
            // gwu it splits 2 and 3.
            for (int column = 0; column < width; column++) {
                offset = y0 * stride + x0 + column;
                for (int row = 0; row < height; row++) {
                    line[row] = data[offset + row * stride];
                }
                if (node.gwu % 2 == 0) {
                    node.gxm.__n20f67c91df42de62fb60b256(line, 0, height, 1, data, offset, stride, data, offset + (height + 1) / 2 * stride, stride);
                } else {
                    node.gxm.__na000b7fcbd4715129ce7ae3f(line, 0, height, 1, data, offset, stride, data, offset + height / 2 * stride, stride);
                }
            }

            // The row pass runs on the column results. It uses a unit step and the same split
            // rule, driven by the parity of gwt.
            for (int row = 0; row < height; row++) {
                offset = (y0 + row) * stride + x0;
                for (int column = 0; column < width; column++) {
                    line[column] = data[offset + column];
                }
                if (node.gwt % 2 == 0) {
                    node.gxl.__n20f67c91df42de62fb60b256(line, 0, width, 1, data, offset, 1, data, offset + (width + 1) / 2, 1);
                } else {
                    node.gxl.__na000b7fcbd4715129ce7ae3f(line, 0, width, 1, data, offset, 1, data, offset + width / 2, 1);
                }
            }
            return;
        }

        // The float branch repeats the integer steps on the DenseMatrix values.
        float[] values = new float[Math.Max(width, height)];
        float[] samples = ((DenseMatrix)buffer).GetValues();

        for (int column = 0; column < width; column++) {
            offset = y0 * stride + x0 + column;
            for (int row = 0; row < height; row++) {
                values[row] = samples[offset + row * stride];
            }
            if (node.gwu % 2 == 0) {
                node.gxm.__n20f67c91df42de62fb60b256(values, 0, height, 1, samples, offset, stride, samples, offset + (height + 1) / 2 * stride, stride);
            } else {
                node.gxm.__na000b7fcbd4715129ce7ae3f(values, 0, height, 1, samples, offset, stride, samples, offset + height / 2 * stride, stride);
            }
        }

        for (int row = 0; row < height; row++) {
            offset = (y0 + row) * stride + x0;
            for (int column = 0; column < width; column++) {
                values[column] = samples[offset + column];
            }
            if (node.gwt % 2 == 0) {
                node.gxl.__n20f67c91df42de62fb60b256(values, 0, width, 1, samples, offset, 1, samples, offset + (width + 1) / 2, 1);
            } else {
                node.gxl.__na000b7fcbd4715129ce7ae3f(values, 0, width, 1, samples, offset, 1, samples, offset + width / 2, 1);
            }
        }
    }

    /// <summary>
    /// Clears the buffer and active leaf of every component, not only the given one, so each
    /// component's next NextBlock rebuilds from the source. The tiles cache is kept.
    /// </summary>
    public override void ResetTile(int tile, int component) {
        base.ResetTile(tile, component);

        if (buffers != null) {
            for (int i = buffers.Length - 1; i >= 0; i--) {
                buffers[i] = null;
                activeTiles[i] = null;
            }
        }
    }

    public override void ResetAllTiles() {
        base.ResetAllTiles();

        if (buffers != null) {
            for (int i = buffers.Length - 1; i >= 0; i--) {
                buffers[i] = null;
                activeTiles[i] = null;
            }
        }
    }

    public override TileBlock GetTile(int tile, int component) {
        // Built on first request and then cached. ComputeCellGrid fills in the cell sizes and
        // counts before the node is returned.
        if (tiles[tile][component] == null) {
            tiles[tile][component] = new TileBlock(ReadByte(tile, component),
                                                   ReadUInt16(tile, component),
                                                   Available(component),
                                                   Length(component),
                                                   GetSampleCount(tile, component),
                                                   GetPrimaryCells(tile, component),
                                                   GetSecondaryCells(tile, component));
            ComputeCellGrid(tile, component, (ClipBounds)tiles[tile][component]);
        }

        return tiles[tile][component];
    }

    /// <summary>
    /// Recurses down to the nodes whose gwm is false. On each it stores the cell size in gwz and
    /// gxa, and the cell counts in gwq.
    /// </summary>
    private void ComputeCellGrid(int tile, int component, ClipBounds node) {
        int precinctWidth = precinctIndexer.__nb5ef0ec98f6d2297c3fe0b3a((byte)3, tile, component);
        int precinctHeight = precinctIndexer.__nabe13bcfa7bea976b89690e7((byte)3, tile, component);

        if (node.gwm) {
            ComputeCellGrid(tile, component, node.__n822491463b1f14507b2484dc());
            ComputeCellGrid(tile, component, node.__nfbbe0ded57f508444ab5f04e());
            ComputeCellGrid(tile, component, node.__n43a9b4d13f1d6329c665b7e1());
            ComputeCellGrid(tile, component, node.__n99d29ca787dcf6c931a2eeb2());
            return;
        }

        int blockWidth = codeBlockIndexer.__n8bf14fb8aa3f157909a456bc(tile, component, node.gwp);
        int blockHeight = codeBlockIndexer.__nfcc815bc2cda2256d68cc7e4(tile, component, node.gwp);

        // If either block dimension differs from 65535, the cell size is 1 shifted by the smaller
        // ryb result of precinct and block. For gwp other than 0, the block result is first
        // reduced by one. Example: precinct 6 and block 5 give 32 at gwp 0 and 16 otherwise.
        if (blockWidth != 65535 || blockHeight != 65535) {
            int logBlockWidth = BitMath.ryb(blockWidth);
            int logBlockHeight = BitMath.ryb(blockHeight);
            int logPrecinctWidth = BitMath.ryb(precinctWidth);
            int logPrecinctHeight = BitMath.ryb(precinctHeight);

            if (node.gwp == 0) {
                node.gwz = logPrecinctWidth < logBlockWidth ? 1 << logPrecinctWidth : 1 << logBlockWidth;
                node.gxa = logPrecinctHeight < logBlockHeight ? 1 << logPrecinctHeight : 1 << logBlockHeight;
            } else {
                node.gwz = logPrecinctWidth < logBlockWidth - 1 ? 1 << logPrecinctWidth : 1 << (logBlockWidth - 1);
                node.gxa = logPrecinctHeight < logBlockHeight - 1 ? 1 << logPrecinctHeight : 1 << (logBlockHeight - 1);
            }
        } else {
            // Otherwise the precinct sizes are used as they stand.
            node.gwz = precinctWidth;
            node.gxa = precinctHeight;
        }

        if (node.gwq == null) {
            node.gwq = new Cell();
        }

        if (node.gwx != 0 && node.gwy != 0) {
            int limitX = originX;
            int limitY = originY;

            switch (node.gws) {
            case 0:
                break;
            case 1:
                limitX = 0;
                break;
            case 2:
                limitY = 0;
                break;
            case 3:
                limitX = 0;
                limitY = 0;
                break;
            default:
                throw new ApplicationException(StringTable.Lookup(-1510082199));
            }

            // The origin terms must not go past the leaf start; a negative distance would throw
            // off the lattice arithmetic below.
            if (node.gwt - limitX < 0 || node.gwu - limitY < 0) {
                throw new ArgumentException(StringTable.Lookup(-1510082411));
            }

            // Counts the lattice cells touched by a span of length gwx starting at gwt - limitX.
            // Example: gwt 5, limitX 0, gwz 4 and gwx 10 give start 9, then (9 + 9) / 4 = 4 and 9
            // / 4 - 1 = 1, so 3 columns covering 4-7, 8-11 and 12-15.
            int start = node.gwt - limitX + node.gwz;
            node.gwq.glq = (start + node.gwx - 1) / node.gwz - (start / node.gwz - 1);
            start = node.gwu - limitY + node.gxa;
            node.gwq.glr = (start + node.gwy - 1) / node.gxa - (start / node.gxa - 1);
            return;
        }

        // An empty leaf gets zero counts, which NextBlock then passes over.
        node.gwq.glr = 0;
        node.gwq.glq = 0;
    }
}
