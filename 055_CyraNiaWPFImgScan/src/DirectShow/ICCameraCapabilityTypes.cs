/*
 * Camera capability codes in two runs: PanDegrees to Flash count up from 4096, and Brightness to
 * Gain count up from 8192.
 */
namespace CyraNia.WPF.ImgScan.DirectShow;

public enum ICCameraCapabilityTypes
{
	PanDegrees = 4096,
	TiltDegrees,
	RollDegrees,
	ZoomMM,
	ExposureLGSEC,
	Iris10F,
	FocalLengthMM,
	Flash,
	Brightness = 8192,
	Contrast,
	Hue,
	Saturation,
	Sharpness,
	Gamma,
	ColorEnable,
	WhiteBalance,
	BackLightCompensation,
	Gain
}
