/// <summary>
/// Walks the tile rows of the cyrania and passes them on in blocks.
/// </summary>
internal sealed class TileCursor : IBlockWriter {
    private TileLayout m_layout;
    private int m_row;
    private int m_column;
    private int m_lineStart;
    private int m_lineEnd;
    private TileBuffer<Tile>[] m_buffers;
    /// <summary>
    /// Ten padding arrays filled by the constructor; m_padding[i] holds shared tiles i through 9,
    /// so the arrays overlap instead of each owning its own tiles.
    /// </summary>
    private Tile[][] m_padding = new Tile[10][];

    /// <summary>
    /// Initializes a new instance of the <see cref="TileCursor" /> class.
    /// </summary>
    /// <param name="layout">The layout of the cyrania.</param>
    /// <param name="buffers">The tile buffers of the components.</param>
    public TileCursor(TileLayout layout, TileBuffer<Tile>[] buffers) {
        m_layout = layout;
        m_buffers = buffers;
        var shared = new Tile[10];
        for (int i = 0; i < 10; i++)
            shared[i] = new Tile();
        // For example, m_padding[3] has length 7 and its first tile is shared[3], which is also
        // m_padding[2][1].
        for (int i = 0; i < 10; i++) {
            m_padding[i] = new Tile[10 - i];
            for (int j = i; j < 10; j++)
                m_padding[i][j - i] = shared[j];
        }
    }

    public void WriteBlock(BlockSet blockSet) {
        // Any other block set only records an error; the cursor is still rewound below.
        if (blockSet != BlockSet.Interleaved)
            m_layout.SetError(ErrorCode.UnsupportedBlockSet);
        m_row = 0;
        ResetLines();
    }

    /// <summary>
    /// Returns false when Output refuses a block, after saving the current line and column so the
    /// next call resumes there; m_row advances only after a full pass.
    /// </summary>
    public bool WriteBlock(byte[][][] data) {
        // The array has room for four components.
        var rows = new Tile[4][][];
        for (int component = 0; component < m_layout.ComponentCount; component++) {
            LayerInfo layer = m_layout.GetLayers()[m_layout.ComponentIndices[component]];
            // Gets this row's lines for the component, starting at m_row times the layer's row
            // height.
            rows[component] = m_buffers[layer.GetBufferIndex()].GetRows(m_row * layer.GetRowHeight(), layer.GetRowHeight());
        }

        int lastColumn = m_layout.ColumnCount - 1;
        int lastRow = m_layout.RowCount - 1;
        var block = new Tile[10][];
        for (int line = m_lineStart; line < m_lineEnd; line++) {
            for (int column = m_column; column < m_layout.ColumnCount; column++) {
                int index = 0;
                for (int component = 0; component < m_layout.ComponentCount; component++) {
                    LayerInfo layer = m_layout.GetLayers()[m_layout.ComponentIndices[component]];
                    int offset = column * layer.HorizontalFactor;
                    // The last column may be narrower, so it takes LastColumnWidth tiles instead
                    // of HorizontalFactor.
                    int width = column < lastColumn ? layer.HorizontalFactor : layer.LastColumnWidth;
                    for (int lineOffset = 0; lineOffset < layer.VerticalFactor; lineOffset++) {
                        int tile = 0;
                        // On the last row, lines at or beyond LastRowHeight take no source tiles
                        // and are filled entirely with padding.
                        if (m_row < lastRow || lineOffset + line < layer.LastRowHeight) {
                            for (; tile < width; tile++) {
                                Tile[] source = rows[component][lineOffset + line];
                                int start = offset + tile;
                                // Each entry is the tail of the source line, beginning at the tile
                                // for this column.
                                block[index] = new Tile[source.Length - start];
                                for (int k = start; k < source.Length; k++)
                                    block[index][k - start] = source[k];
                                index++;
                            }
                        }
                        for (; tile < layer.HorizontalFactor; tile++) {
                            // Padding repeats value 0 of the previous entry's first tile; for
                            // example, with width 1 and HorizontalFactor 2, entry 1 copies it from
                            // entry 0.
                            block[index] = m_padding[index];
                            block[index][0].SetValue(0, block[index - 1][0].GetValue(0));
                            index++;
                        }
                    }
                }
                if (!m_layout.Output.TryWriteBlock(block)) {
                    m_lineStart = line;
                    m_column = column;
                    return false;
                }
            }
            // Lines after the resumed one start again at column 0.
            m_column = 0;
        }

        m_row++;
        ResetLines();
        return true;
    }

    private void ResetLines() {
        // With several components one line is written per call; a single component writes the full
        // row height, or LastRowHeight on the last row.
        if (m_layout.ComponentCount > 1)
            m_lineEnd = 1;
        else if (m_row < m_layout.RowCount - 1)
            m_lineEnd = m_layout.GetLayers()[m_layout.ComponentIndices[0]].GetRowHeight();
        else
            m_lineEnd = m_layout.GetLayers()[m_layout.ComponentIndices[0]].LastRowHeight;
        m_column = 0;
        m_lineStart = 0;
    }
}
