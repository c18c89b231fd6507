/*
 * Page modes numbered 0 to 11, where PSM_COUNT (11) equals the number of modes declared before it.
 */
namespace CyraNia.WPF.ImgScan;

public enum ICImageOCRPageMode
{
	PSM_OSD_ONLY,
	PSM_AUTO_OSD,
	PSM_AUTO_ONLY,
	PSM_AUTO,
	PSM_SINGLE_COLUMN,
	PSM_SINGLE_BLOCK_VERT_TEXT,
	PSM_SINGLE_BLOCK,
	PSM_SINGLE_LINE,
	PSM_SINGLE_WORD,
	PSM_CIRCLE_WORD,
	PSM_SINGLE_CHAR,
	PSM_COUNT
}
