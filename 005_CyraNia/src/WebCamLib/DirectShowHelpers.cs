using System;

namespace WebCamLib
{
    /// <summary>
    /// This enum exposes camera control properties from the
    /// IAMCameraControl interface.  While values are the same as the
    /// DirectX values we ignore any bit flags.
    /// </summary>
    public enum CameraControlProperty
    {
        /// <summary>
        /// Specifies the pan.  Pan is specified in degrees.
        /// </summary>
        Pan_degrees = 0,
        /// <summary>
        /// Specifies the tilt.  Tilt is specified in degrees.
        /// </summary>
        Tilt_degrees = 1,
        /// <summary>
        /// Specifies the roll.  Roll is specified in degrees.
        /// </summary>
        Roll_degrees = 2,
        /// <summary>
        /// Specifies the zoom.  Zoom is specified in mm's of focal length.
        /// </summary>
        Zoom_mm = 3,
        /// <summary>
        /// Specifies the exposure.  Exposure is specified as a power of 2 in seconds.
        /// For example a value of -4 specifies an exposure of 2^-4 seconds.
        /// </summary>
        Exposure_lgSec = 4,
        /// <summary>
        /// Specifies the iris.  Iris is specified as an f stop times 10.  For example
        /// an f stop of 4 would have a value of 40.
        /// </summary>
        Iris_10f = 5,
        /// <summary>
        /// Specifies the focal lenght.  Focal lenght is specified in mm.
        /// </summary>
        FocalLength_mm = 6,
        /// <summary>
        /// Specifies the flash.  Flash is a Boolean so any non-zero value enables
        /// the flash.
        /// </summary>
        Flash = 7
    }


    /// <summary>
    /// This enum lists camera properties supported by various devices.
    /// There are two main categories of properties based on the interface
    /// used, <see cref="CameraControlProperty"/> or the video proc amp interface.
    /// </summary>
    public enum CameraProperty
    {
        /// <A name="CameraControlProperty.Pan"/>
        /// Specifies the Pan.  Pan is specified in degrees.
        Pan_degrees = (int)PropertyTypeMask.CameraControlPropertyMask | (int)CameraControlProperty.Pan_degrees,
        /// <A name="CameraControlProperty.Tilt"/>
        /// Specifies the tilt.  Tilt is specified in degrees.
        Tilt_degrees = (int)PropertyTypeMask.CameraControlPropertyMask | (int)CameraControlProperty.Tilt_degrees,
        /// <A name="CameraControlProperty.Roll"/>
        /// Specifies the roll.  Roll is specified in degrees.
        Roll_degrees = (int)PropertyTypeMask.CameraControlPropertyMask | (int)CameraControlProperty.Roll_degrees,
        /// <A name="CameraControlProperty.Zoom"/>
        /// Specifies the zoom.  Zoom is specified in mm's of focal length.
        Zoom_mm = (int)PropertyTypeMask.CameraControlPropertyMask | (int)CameraControlProperty.Zoom_mm,
        /// <A name="CameraControlProperty.Exposure"/>
        /// Specifies the exposure.  Exposure is specified as a power of 2 in seconds.
        /// For example a value of -4 specifies an exposure of 2^-4 seconds.
        Exposure_lgSec = (int)PropertyTypeMask.CameraControlPropertyMask | (int)CameraControlProperty.Exposure_lgSec,
        /// <A name="CameraControlProperty.Iris"/>
        /// Specifies the iris.  Iris is specified as an f stop times 10.  For example
        /// an f stop of 4 would have a value of 40.
        Iris_10f = (int)PropertyTypeMask.CameraControlPropertyMask | (int)CameraControlProperty.Iris_10f,
        /// <A name="CameraControlProperty.Focus"/>
        /// Specifies the focal lenght.  Focal lenght is specified in mm.
        FocalLength_mm = (int)PropertyTypeMask.CameraControlPropertyMask | (int)CameraControlProperty.FocalLength_mm,
        /// <A name="CameraControlProperty.Flash"/>
        /// Specifies the flash.  Flash is a Boolean so any non-zero value enables
        /// the flash.
        Flash = (int)PropertyTypeMask.CameraControlPropertyMask | (int)CameraControlProperty.Flash,


        /// <summary>
        /// Specifies the brightness.
        /// </summary>
        Brightness = (int)PropertyTypeMask.VideoProcAmpPropertyMask | 0,
        /// <summary>
        /// Specifies the contrast.
        /// </summary>
        Contrast = (int)PropertyTypeMask.VideoProcAmpPropertyMask | 1,
        /// <summary>
        /// Specifies the hue.
        /// </summary>
        Hue = (int)PropertyTypeMask.VideoProcAmpPropertyMask | 2,
        /// <summary>
        /// Specifies the saturation.
        /// </summary>
        Saturation = (int)PropertyTypeMask.VideoProcAmpPropertyMask | 3,
        /// <summary>
        /// Specifies the sharpness.
        /// </summary>
        Sharpness = (int)PropertyTypeMask.VideoProcAmpPropertyMask | 4,
        /// <summary>
        /// Specifies the gamma.
        /// </summary>
        Gamma = (int)PropertyTypeMask.VideoProcAmpPropertyMask | 5,
        /// <summary>
        /// Specifies the Color enable (Boolean).
        /// </summary>
        ColorEnable = (int)PropertyTypeMask.VideoProcAmpPropertyMask | 6,
        /// <summary>
        /// Specifies the White Balance.
        /// </summary>
        WhiteBalance = (int)PropertyTypeMask.VideoProcAmpPropertyMask | 7,
        /// <summary>
        /// Specifies the Backlight Compensation.
        /// </summary>
        BacklightCompensation = (int)PropertyTypeMask.VideoProcAmpPropertyMask | 8,
        /// <summary>
        /// Specifies the Gain.
        /// </summary>
        Gain = (int)PropertyTypeMask.VideoProcAmpPropertyMask | 9,

    }

    /// <summary>
    /// Mask used for masking out camera property types
    /// </summary>
    public enum PropertyTypeMask
    {
        /// <summary>
        /// Mask the type for camera control properties
        /// </summary>
        CameraControlPropertyMask = 0x1000,
        /// <summary>
        /// Mask the type for video proc amp properties
        /// </summary>
        VideoProcAmpPropertyMask = 0x2000,
    }
}
