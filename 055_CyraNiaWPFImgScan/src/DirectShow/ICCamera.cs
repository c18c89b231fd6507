/*
 * Holds the settings of one camera and keeps them either in its own fields or, when built with a
 * device object, on that object, reading and writing its members by name through
 * Reflection.Helper. Every property tests `parent` first: null means the private fields are the
 * store, non-null means each get and set goes to the device member of the same name. Scalar
 * properties pass values straight through. Each capability property keeps one ICCameraCapability
 * instance that is refreshed from the device on every read, and a write is copied into the
 * device's own object. The flip and rotation properties all act on a single RotateFlipType value,
 * and moving between an even and an odd value swaps the capture width and height.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using CyraNia.WPF.Utilities.Reflection;
using Reflection = CyraNia.WPF.Utilities.Reflection;
using Helper = CyraNia.WPF.Utilities.Reflection.Helper;
using System.Xml.Schema;
using CyraNia.WPF.Utilities;
using System.Resources;
using System.Drawing.Design;

namespace CyraNia.WPF.ImgScan.DirectShow {
    /// <summary>
    /// camera settings, stored locally or passed through to a bound device object
    /// </summary>
    public class ICCamera {

    /// <summary>
    /// parent of the instance
    /// </summary>
    private Object parent = null;

    /// <summary>
    /// rotation and flip
    /// </summary>
    private RotateFlipType rotateFlip = RotateFlipType.RotateNoneFlipNone;
    
    /// <summary>
    /// name
    /// </summary>
    private string name = string.Empty;

    /// <summary>
    /// camera fps
    /// </summary>
    private int fps = -1;

    /// <summary>
    /// camera size
    /// </summary>
    private int captureHeight = 240;

    /// <summary>
    /// camera size
    /// </summary>
    private int captureWidth = 320;

    /// <summary>
    /// camera bits per pixel
    /// </summary>
    private int captureBitsPerPixel = 24;

    /// <summary>
    /// pan degree
    /// </summary>
    private ICCameraCapability panDegrees = new ICCameraCapability();

    /// <summary>
    /// tilt degree
    /// </summary>
    private ICCameraCapability tiltDegrees = new ICCameraCapability();

    /// <summary>
    /// roll degree
    /// </summary>
    private ICCameraCapability rollDegrees = new ICCameraCapability();

    /// <summary>
    /// zoom MM
    /// </summary>
    private ICCameraCapability zoomMM = new ICCameraCapability();

    /// <summary>
    /// exposure LGSEC
    /// </summary>
    private ICCameraCapability exposureLGSEC = new ICCameraCapability();

    /// <summary>
    /// iris 10 F
    /// </summary>
    private ICCameraCapability iris10F = new ICCameraCapability();

    /// <summary>
    /// focal length MM
    /// </summary>
    private ICCameraCapability focalLengthMM = new ICCameraCapability();

    /// <summary>
    /// flash
    /// </summary>
    private ICCameraCapability flash = new ICCameraCapability();

    /// <summary>
    /// brightness
    /// </summary>
    private ICCameraCapability brightness = new ICCameraCapability();

    /// <summary>
    /// contrast
    /// </summary>
    private ICCameraCapability contrast = new ICCameraCapability();

    /// <summary>
    /// hue
    /// </summary>
    private ICCameraCapability hue = new ICCameraCapability();
    
    /// <summary>
    /// saturation
    /// </summary>
    private ICCameraCapability saturation = new ICCameraCapability();

    /// <summary>
    /// sharpness
    /// </summary>
    private ICCameraCapability sharpness = new ICCameraCapability();

    /// <summary>
    /// gamma
    /// </summary>
    private ICCameraCapability gamma = new ICCameraCapability();

    /// <summary>
    /// color enable
    /// </summary>
    private ICCameraCapability colorEnable = new ICCameraCapability();

    /// <summary>
    /// white balance
    /// </summary>
    private ICCameraCapability whiteBalance = new ICCameraCapability();

    /// <summary>
    /// back light compensation
    /// </summary>
    private ICCameraCapability backLightCompensation = new ICCameraCapability();

    /// <summary>
    /// gain
    /// </summary>
    private ICCameraCapability gain = new ICCameraCapability();

    /// <summary>
    /// capture sizes
    /// </summary>
    private List<ICCameraCaptureSize> captureSizes = new List<ICCameraCaptureSize>();

    /// <summary>
    /// constructor
    /// </summary>
    public ICCamera() { }

    /// <summary>
    /// Sets the device object this instance is bound to
    /// </summary>
    /// <param name="parent">device object</param>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public ICCamera(object parent) {
      // Setting parent switches every property of this instance from the local fields to the
      // device object; nothing in this class clears it again, so the binding lasts for the life of
      // the instance.
      this.parent = parent;

      // Each capability field is seeded from the device member of the same name, replacing the
      // default instance set by the field initializer. The getters later refresh these same
      // instances, so a reference taken from a property stays the one that is updated.
      panDegrees      = new ICCameraCapability(Reflection.Helper.GetValue(this.parent,           "PanDegrees",       null));
      tiltDegrees     = new ICCameraCapability(Reflection.Helper.GetValue(this.parent,           "TiltDegrees",      null));
      rollDegrees     = new ICCameraCapability(Reflection.Helper.GetValue(this.parent,           "RollDegrees",      null));
      zoomMM          = new ICCameraCapability(Reflection.Helper.GetValue(this.parent,           "ZoomMM",           null));
      exposureLGSEC   = new ICCameraCapability(Reflection.Helper.GetValue(this.parent,           "ExposureLGSEC",    null));
      iris10F         = new ICCameraCapability(Reflection.Helper.GetValue(this.parent,           "Iris10F",          null));
      focalLengthMM   = new ICCameraCapability(Reflection.Helper.GetValue(this.parent,           "FocalLengthMM",    null));
      flash           = new ICCameraCapability(Reflection.Helper.GetValue(this.parent,           "Flash",            null));
      brightness      = new ICCameraCapability(Reflection.Helper.GetValue(this.parent,           "Brightness",       null));
      contrast        = new ICCameraCapability(Reflection.Helper.GetValue(this.parent,           "Contrast",         null));
      hue             = new ICCameraCapability(Reflection.Helper.GetValue(this.parent,           "Hue",              null));
      saturation      = new ICCameraCapability(Reflection.Helper.GetValue(this.parent,           "Saturation",       null));
      sharpness       = new ICCameraCapability(Reflection.Helper.GetValue(this.parent,           "Sharpness",        null));
      gamma           = new ICCameraCapability(Reflection.Helper.GetValue(this.parent,           "Gamma",            null));
      colorEnable     = new ICCameraCapability(Reflection.Helper.GetValue(this.parent,           "ColorEnable",      null));
      whiteBalance    = new ICCameraCapability(Reflection.Helper.GetValue(this.parent,           "WhiteBalance",     null));
      // The member names passed here must match the names the getters and setters use, or the
      // seeded value and the refreshed value would come from different device members.
      backLightCompensation = new ICCameraCapability(Reflection.Helper.GetValue(this.parent,     "BackLightCompensation", null));
      gain            = new ICCameraCapability(Reflection.Helper.GetValue(this.parent,           "Gain",             null));
    }


    /// <summary>
    /// name
    /// </summary>
    [ReadOnly(true)]
    public string Name {
      // The device value is cast, not converted, so a null read yields a null name, while a value
      // of another type throws InvalidCastException. When unbound, the name starts as the empty
      // string.
      get { return this.parent == null ? this.name : (string)Reflection.Helper.GetValue(this.parent, "Name", null); }
      // When bound, the local name field is never written, so it keeps its old value and is
      // ignored until the binding is gone, which never happens in this class.
      set { if (this.parent != null) Reflection.Helper.SetValue(this.parent, "Name", value); else this.name = value; }
    }

    /// <summary>
    /// fps
    /// </summary>
    [ReadOnly(true)]
    public int Fps {
      // Convert.ToInt32 turns a null device value into 0, so an unreadable Fps reads as 0 here
      // rather than as the -1 used for "no limit". When unbound, the default is -1.
      get { return this.parent == null ? this.fps : Convert.ToInt32(Reflection.Helper.GetValue(this.parent, "Fps", null)); }
      set { if (this.parent != null) Reflection.Helper.SetValue(this.parent, "Fps", value); else this.fps = value; }
    }

    /// <summary>
    /// captureWidth
    /// </summary>
    [ReadOnly(true)]
    public int CaptureWidth {
      // Unbound defaults are 320 wide by 240 high at 24 bits per pixel. RotateFlip also writes
      // this property and CaptureHeight when it swaps the two.
      get { return this.parent == null ? this.captureWidth : Convert.ToInt32(Reflection.Helper.GetValue(this.parent, "CaptureWidth", null)); }
      set { if (this.parent != null) Reflection.Helper.SetValue(this.parent, "CaptureWidth", value); else this.captureWidth = value; }
    }

    /// <summary>
    /// captureHeight
    /// </summary>
    [ReadOnly(true)]
    public int CaptureHeight {
      get { return this.parent == null ? this.captureHeight : Convert.ToInt32(Reflection.Helper.GetValue(this.parent, "CaptureHeight", null)); }
      set { if (this.parent != null) Reflection.Helper.SetValue(this.parent, "CaptureHeight", value); else this.captureHeight = value; }
    }

    /// <summary>
    /// captureBitsPerPixel
    /// </summary>
    [ReadOnly(true)]
    public int CaptureBitsPerPixel {
      // Same pattern as the size properties: the device value is converted with Convert.ToInt32,
      // and the field is used only when unbound.
      get { return this.parent == null ? this.captureBitsPerPixel : Convert.ToInt32(Reflection.Helper.GetValue(this.parent, "CaptureBitsPerPixel", null)); }
      set { if (this.parent != null) Reflection.Helper.SetValue(this.parent, "CaptureBitsPerPixel", value); else this.captureBitsPerPixel = value; }
    }

    /// <summary>
    /// hasFrameLimit
    /// </summary>
    [ReadOnly(true)]
    public bool HasFrameLimit {
      // -1 is the value that means no frame limit. Example: a fresh unbound camera has fps -1 and
      // gives false, and after Fps = 30 it gives true. When bound, a null device value converts to
      // 0 and therefore also gives true.
      get { return this.parent == null ? this.fps != -1 : Convert.ToInt32(Reflection.Helper.GetValue(this.parent, "Fps", null)) != -1; }
    }

    /// <summary>
    /// flipHorizontal
    /// </summary>
    [ReadOnly(true)]
    public bool FlipHorizontal {
      // In System.Drawing, Rotate180FlipNone has the same numeric value as RotateNoneFlipXY, so it
      // stands for "both flips" and counts as horizontally flipped here. When bound, the device
      // value is compared as an int against RotateNoneFlipX (4), and the second test reads
      // RotateFlip, which again goes to the device.
      get { return this.parent == null ? this.RotateFlip == RotateFlipType.RotateNoneFlipX || this.RotateFlip == RotateFlipType.Rotate180FlipNone : Convert.ToInt32(Reflection.Helper.GetValue(this.parent, "RotateFlip", null)) == (int)RotateFlipType.RotateNoneFlipX || this.RotateFlip == RotateFlipType.Rotate180FlipNone; }
      set {
        // The new value is one of four fixed values chosen from the requested horizontal state and
        // the current vertical state, so any quarter-turn rotation already stored is dropped.
        // Example: stored Rotate90FlipNone, FlipVertical reads false, and setting true writes
        // RotateNoneFlipX.
        if (value && this.FlipVertical) {

          // Both flips wanted: Rotate180FlipNone equals RotateNoneFlipXY. This path writes the
          // field or the device member directly, not through RotateFlip, so the capture width and
          // height are not swapped.
          if (this.parent != null)
            Reflection.Helper.SetValue(this.parent, "RotateFlip", RotateFlipType.Rotate180FlipNone);
          else
            this.rotateFlip = RotateFlipType.Rotate180FlipNone;

        } else if (value && !this.FlipVertical) {

          // Horizontal only: RotateNoneFlipX.
          if (this.parent != null)
            Reflection.Helper.SetValue(this.parent, "RotateFlip", RotateFlipType.RotateNoneFlipX);
          else
            this.rotateFlip = RotateFlipType.RotateNoneFlipX;

        } else if (!value && this.FlipVertical) {

          // Vertical only: Rotate180FlipX equals RotateNoneFlipY in System.Drawing, which is why
          // it encodes a vertical flip here.
          if (this.parent != null)
            Reflection.Helper.SetValue(this.parent, "RotateFlip", RotateFlipType.Rotate180FlipX);
          else
            this.rotateFlip = RotateFlipType.Rotate180FlipX;

        } else if (!value && !this.FlipVertical) {

          // Neither flip: every rotation and flip is cleared.
          if (this.parent != null)
            Reflection.Helper.SetValue(this.parent, "RotateFlip", RotateFlipType.RotateNoneFlipNone);
          else
            this.rotateFlip = RotateFlipType.RotateNoneFlipNone;

        }
      }
    }

    /// <summary>
    /// flipVertical
    /// </summary>
    [ReadOnly(true)]
    public bool FlipVertical {
      // Vertical flip counts as Rotate180FlipX (which equals RotateNoneFlipY) or Rotate180FlipNone
      // (both flips). Example: rotateFlip Rotate180FlipNone makes both FlipVertical and
      // FlipHorizontal true.
      get { return this.parent == null ? this.RotateFlip == RotateFlipType.Rotate180FlipX || this.RotateFlip == RotateFlipType.Rotate180FlipNone : Convert.ToInt32(Reflection.Helper.GetValue(this.parent, "RotateFlip", null)) == (int)RotateFlipType.Rotate180FlipX || this.RotateFlip == RotateFlipType.Rotate180FlipNone; }
      set {
        // Mirrors the FlipHorizontal setter with the roles swapped: the requested vertical state
        // is paired with the current horizontal state, and the pair picks one of the same four
        // values.
        if (value && this.FlipHorizontal) {

          if (this.parent != null)
            Reflection.Helper.SetValue(this.parent, "RotateFlip", RotateFlipType.Rotate180FlipNone);
          else
            this.rotateFlip = RotateFlipType.Rotate180FlipNone;

        } else if (value && !this.FlipHorizontal) {

          // Vertical only, stored as Rotate180FlipX. Example: from RotateNoneFlipNone, setting
          // FlipVertical true gives Rotate180FlipX, and setting it false again returns to
          // RotateNoneFlipNone.
          if (this.parent != null)
            Reflection.Helper.SetValue(this.parent, "RotateFlip", RotateFlipType.Rotate180FlipX);
          else
            this.rotateFlip = RotateFlipType.Rotate180FlipX;

        } else if (!value && this.FlipHorizontal) {

          if (this.parent != null)
            Reflection.Helper.SetValue(this.parent, "RotateFlip", RotateFlipType.RotateNoneFlipX);
          else
            this.rotateFlip = RotateFlipType.RotateNoneFlipX;

        } else if (!value && !this.FlipHorizontal) {

          if (this.parent != null)
            Reflection.Helper.SetValue(this.parent, "RotateFlip", RotateFlipType.RotateNoneFlipNone);
          else
            this.rotateFlip = RotateFlipType.RotateNoneFlipNone;

        }
      }
    }

    /// <summary>
    /// RotateFlipType
    /// </summary>
    [ReadOnly(true)]
    public RotateFlipType RotateFlip {
      // When bound, the device value is read as an int and cast back to the enum, so this field is
      // not consulted for the read.
      get { return this.parent == null ? this.rotateFlip : (RotateFlipType)Convert.ToInt32(Reflection.Helper.GetValue(this.parent, "RotateFlip", null)); }
      set {
        // Before comparing, the local field is refreshed from the device, so the parity test below
        // measures the change against the device's current setting and not a stale local copy.
        if (this.parent != null)
          this.rotateFlip = (RotateFlipType)Convert.ToInt32(Reflection.Helper.GetValue(this.parent, "RotateFlip", null));

        // Odd RotateFlipType values (1, 3, 5, 7) are the 90 and 270 degree variants, so a parity
        // change means the image turns by a quarter. Example: 0 to 1 (Rotate90FlipNone) swaps
        // 320x240 to 240x320, while 0 to 2 (Rotate180FlipNone) keeps 320x240.
        if ((int)this.rotateFlip % 2 != (int)value % 2) {
          // The swap goes through the public properties, so when bound it writes the device's
          // CaptureWidth and CaptureHeight. It runs before the new value is stored.
          Int32 w = this.CaptureWidth;
          this.CaptureWidth = this.CaptureHeight;
          this.CaptureHeight = w;
        }

        // The new value is stored last. When bound, the local field keeps the value read before
        // the change, not the value written here.
        if (this.parent != null)
          Reflection.Helper.SetValue(this.parent, "RotateFlip", value);
        else
          this.rotateFlip = value;
      }
    }



    /// <summary>
    /// panDegrees
    /// </summary>
    public ICCameraCapability PanDegrees {
      // When bound, the device's PanDegrees object is handed to Helper.CopyObject as the source,
      // with the cached field as the target, and the same cached instance is then returned. If the
      // device value is null, the last cached contents are returned unchanged.
      get {
        if (this.parent != null) {
          object temp = Reflection.Helper.GetValue(this.parent, "PanDegrees", null);
          if (temp != null)
            Helper.CopyObject(temp, this.panDegrees);
        }
        return this.panDegrees;
      }
      // When bound, the passed object is not kept. It is handed to Helper.CopyObject as the
      // source, with the device's own PanDegrees object as the target. If the device has no such
      // object, the write does nothing.
      set { 
        if (this.parent != null) {
          object temp = Reflection.Helper.GetValue(this.parent, "PanDegrees", null);
          if (temp != null) 
            Helper.CopyObject(value, temp);
        }
        else
          this.panDegrees = value;
      }
    }

    /// <summary>
    /// tiltDegrees
    /// </summary>
    public ICCameraCapability TiltDegrees {
      // Same refresh-then-return pattern as PanDegrees, using the device member TiltDegrees.
      get {
        if (this.parent != null) {
          object temp = Reflection.Helper.GetValue(this.parent, "TiltDegrees", null);
          if (temp != null)
            Helper.CopyObject(temp, this.tiltDegrees);
        }
        return this.tiltDegrees;
      }
      // Same copy-into-device pattern as PanDegrees, for TiltDegrees.
      set { 
        if (this.parent != null) {
          object temp = Reflection.Helper.GetValue(this.parent, "TiltDegrees", null);
          if (temp != null) 
            Helper.CopyObject(value, temp);
        }
        else
          this.tiltDegrees = value;
      }
    }

    /// <summary>
    /// rollDegrees
    /// </summary>
    public ICCameraCapability RollDegrees {
      // Same refresh-then-return pattern as PanDegrees, for RollDegrees.
      get {
        if (this.parent != null) {
          object temp = Reflection.Helper.GetValue(this.parent, "RollDegrees", null);
          if (temp != null)
            Helper.CopyObject(temp, this.rollDegrees);
        }
        return this.rollDegrees;
      }
      set { 
        if (this.parent != null) {
          object temp = Reflection.Helper.GetValue(this.parent, "RollDegrees", null);
          if (temp != null) 
            Helper.CopyObject(value, temp);
        }
        else
          this.rollDegrees = value;
      }
    }

    /// <summary>
    /// zoomMM
    /// </summary>
    public ICCameraCapability ZoomMM {
      // Same refresh-then-return pattern, for ZoomMM. The cached instance was first seeded in the
      // binding constructor.
      get {
        if (this.parent != null) {
          object temp = Reflection.Helper.GetValue(this.parent, "ZoomMM", null);
          if (temp != null)
            Helper.CopyObject(temp, this.zoomMM);
        }
        return this.zoomMM;
      }
      set { 
        if (this.parent != null) {
          object temp = Reflection.Helper.GetValue(this.parent, "ZoomMM", null);
          if (temp != null) 
            Helper.CopyObject(value, temp);
        }
        else
          this.zoomMM = value;
      }
    }

    /// <summary>
    /// exposureLGSEC
    /// </summary>
    public ICCameraCapability ExposureLGSEC {
      // Same refresh-then-return pattern, for ExposureLGSEC.
      get {
        if (this.parent != null) {
          object temp = Reflection.Helper.GetValue(this.parent, "ExposureLGSEC", null);
          if (temp != null)
            Helper.CopyObject(temp, this.exposureLGSEC);
        }
        return this.exposureLGSEC;
      }
      set { 
        if (this.parent != null) {
          object temp = Reflection.Helper.GetValue(this.parent, "ExposureLGSEC", null);
          if (temp != null) 
            Helper.CopyObject(value, temp);
        }
        else
          this.exposureLGSEC = value;
      }
    }

    /// <summary>
    /// iris10F
    /// </summary>
    public ICCameraCapability Iris10F {
      // Same refresh-then-return pattern, for Iris10F.
      get {
        if (this.parent != null) {
          object temp = Reflection.Helper.GetValue(this.parent, "Iris10F", null);
          if (temp != null)
            Helper.CopyObject(temp, this.iris10F);
        }
        return this.iris10F;
      }
      set { 
        if (this.parent != null) {
          object temp = Reflection.Helper.GetValue(this.parent, "Iris10F", null);
          if (temp != null) 
            Helper.CopyObject(value, temp);
        }
        else
          this.iris10F = value;
      }
    }

    /// <summary>
    /// focalLengthMM
    /// </summary>
    public ICCameraCapability FocalLengthMM {
      // Same refresh-then-return pattern, for FocalLengthMM.
      get {
        if (this.parent != null) {
          object temp = Reflection.Helper.GetValue(this.parent, "FocalLengthMM", null);
          if (temp != null)
            Helper.CopyObject(temp, this.focalLengthMM);
        }
        return this.focalLengthMM;
      }
      set { 
        if (this.parent != null) {
          object temp = Reflection.Helper.GetValue(this.parent, "FocalLengthMM", null);
          if (temp != null) 
            Helper.CopyObject(value, temp);
        }
        else
          this.focalLengthMM = value;
      }
    }

    /// <summary>
    /// flash
    /// </summary>
    public ICCameraCapability Flash {
      // Same refresh-then-return pattern, for Flash.
      get {
        if (this.parent != null) {
          object temp = Reflection.Helper.GetValue(this.parent, "Flash", null);
          if (temp != null)
            Helper.CopyObject(temp, this.flash);
        }
        return this.flash;
      }
      set { 
        if (this.parent != null) {
          object temp = Reflection.Helper.GetValue(this.parent, "Flash", null);
          if (temp != null) 
            Helper.CopyObject(value, temp);
        }
        else
          this.flash = value;
      }
    }

    /// <summary>
    /// brightness
    /// </summary>
    public ICCameraCapability Brightness {
      // Same refresh-then-return pattern, for Brightness. Every read when bound calls the device
      // again, so repeated reads in a loop repeat the lookup each time.
      get {
        if (this.parent != null) {
          object temp = Reflection.Helper.GetValue(this.parent, "Brightness", null);
          if (temp != null)
            Helper.CopyObject(temp, this.brightness);
        }
        return this.brightness;
      }
      // When bound, this writes into the device's Brightness object and leaves the local
      // brightness field untouched until the next read refreshes it.
      set { 
        if (this.parent != null) {
          object temp = Reflection.Helper.GetValue(this.parent, "Brightness", null);
          if (temp != null) 
            Helper.CopyObject(value, temp);
        }
        else
          this.brightness = value;
      }
    }

    /// <summary>
    /// contrast
    /// </summary>
    public ICCameraCapability Contrast {
      // Same refresh-then-return pattern, for Contrast.
      get {
        if (this.parent != null) {
          object temp = Reflection.Helper.GetValue(this.parent, "Contrast", null);
          if (temp != null)
            Helper.CopyObject(temp, this.contrast);
        }
        return this.contrast;
      }
      set { 
        if (this.parent != null) {
          object temp = Reflection.Helper.GetValue(this.parent, "Contrast", null);
          if (temp != null) 
            Helper.CopyObject(value, temp);
        }
        else
          this.contrast = value;
      }
    }

    /// <summary>
    /// hue
    /// </summary>
    public ICCameraCapability Hue {
      // Same refresh-then-return pattern, for Hue.
      get {
        if (this.parent != null) {
          object temp = Reflection.Helper.GetValue(this.parent, "Hue", null);
          if (temp != null)
            Helper.CopyObject(temp, this.hue);
        }
        return this.hue;
      }
      set { 
        if (this.parent != null) {
          object temp = Reflection.Helper.GetValue(this.parent, "Hue", null);
          if (temp != null) 
            Helper.CopyObject(value, temp);
        }
        else
          this.hue = value;
      }
    }

    /// <summary>
    /// saturation
    /// </summary>
    public ICCameraCapability Saturation {
      // Same refresh-then-return pattern, for Saturation.
      get {
        if (this.parent != null) {
          object temp = Reflection.Helper.GetValue(this.parent, "Saturation", null);
          if (temp != null)
            Helper.CopyObject(temp, this.saturation);
        }
        return this.saturation;
      }
      set { 
        if (this.parent != null) {
          object temp = Reflection.Helper.GetValue(this.parent, "Saturation", null);
          if (temp != null) 
            Helper.CopyObject(value, temp);
        }
        else
          this.saturation = value;
      }
    }

    /// <summary>
    /// sharpness
    /// </summary>
    public ICCameraCapability Sharpness {
      // Same refresh-then-return pattern, for Sharpness.
      get {
        if (this.parent != null) {
          object temp = Reflection.Helper.GetValue(this.parent, "Sharpness", null);
          if (temp != null)
            Helper.CopyObject(temp, this.sharpness);
        }
        return this.sharpness;
      }
      set { 
        if (this.parent != null) {
          object temp = Reflection.Helper.GetValue(this.parent, "Sharpness", null);
          if (temp != null) 
            Helper.CopyObject(value, temp);
        }
        else
          this.sharpness = value;
      }
    }

    /// <summary>
    /// gamma
    /// </summary>
    public ICCameraCapability Gamma {
      // Same refresh-then-return pattern, for Gamma.
      get {
        if (this.parent != null) {
          object temp = Reflection.Helper.GetValue(this.parent, "Gamma", null);
          if (temp != null)
            Helper.CopyObject(temp, this.gamma);
        }
        return this.gamma;
      }
      set { 
        if (this.parent != null) {
          object temp = Reflection.Helper.GetValue(this.parent, "Gamma", null);
          if (temp != null) 
            Helper.CopyObject(value, temp);
        }
        else
          this.gamma = value;
      }
    }

    /// <summary>
    /// colorEnable
    /// </summary>
    public ICCameraCapability ColorEnable {
      // Same refresh-then-return pattern, for ColorEnable.
      get {
        if (this.parent != null) {
          object temp = Reflection.Helper.GetValue(this.parent, "ColorEnable", null);
          if (temp != null)
            Helper.CopyObject(temp, this.colorEnable);
        }
        return this.colorEnable;
      }
      set { 
        if (this.parent != null) {
          object temp = Reflection.Helper.GetValue(this.parent, "ColorEnable", null);
          if (temp != null) 
            Helper.CopyObject(value, temp);
        }
        else
          this.colorEnable = value;
      }
    }

    /// <summary>
    /// whiteBalance
    /// </summary>
    public ICCameraCapability WhiteBalance {
      // Same refresh-then-return pattern, for WhiteBalance.
      get {
        if (this.parent != null) {
          object temp = Reflection.Helper.GetValue(this.parent, "WhiteBalance", null);
          if (temp != null)
            Helper.CopyObject(temp, this.whiteBalance);
        }
        return this.whiteBalance;
      }
      set { 
        if (this.parent != null) {
          object temp = Reflection.Helper.GetValue(this.parent, "WhiteBalance", null);
          if (temp != null) 
            Helper.CopyObject(value, temp);
        }
        else
          this.whiteBalance = value;
      }
    }

    /// <summary>
    /// backLightCompensation
    /// </summary>
    public ICCameraCapability BackLightCompensation {
      // Same refresh-then-return pattern, for BackLightCompensation.
      get {
        if (this.parent != null) {
          object temp = Reflection.Helper.GetValue(this.parent, "BackLightCompensation", null);
          if (temp != null)
            Helper.CopyObject(temp, this.backLightCompensation);
        }
        return this.backLightCompensation;
      }
      set { 
        if (this.parent != null) {
          object temp = Reflection.Helper.GetValue(this.parent, "BackLightCompensation", null);
          if (temp != null) 
            Helper.CopyObject(value, temp);
        }
        else
          this.backLightCompensation = value;
      }
    }

    /// <summary>
    /// gain
    /// </summary>
    public ICCameraCapability Gain {
      // Same refresh-then-return pattern, for Gain, the last capability seeded in the binding
      // constructor.
      get {
        if (this.parent != null) {
          object temp = Reflection.Helper.GetValue(this.parent, "Gain", null);
          if (temp != null)
            Helper.CopyObject(temp, this.gain);
        }
        return this.gain;
      }
      set { 
        if (this.parent != null) {
          object temp = Reflection.Helper.GetValue(this.parent, "Gain", null);
          if (temp != null) 
            Helper.CopyObject(value, temp);
        }
        else
          this.gain = value;
      }
    }

    /// <summary>
    /// capture sizes
    /// </summary>
    [ReadOnly(true)]
    public List<ICCameraCaptureSize> CaptureSizes {
      // When bound, the device's CaptureSizes value is handed to Helper.CopyListObject as the
      // source, with the local list as the target, and the local list is returned. That list is
      // the same instance across reads until the setter replaces it.
      get {
        if (this.parent != null) {
          object temp = Reflection.Helper.GetValue(this.parent, "CaptureSizes", null);
          // If the device value is null, the local list is returned as it was, which for a fresh
          // instance is empty.
          if (temp != null)
            Helper.CopyListObject(temp, this.captureSizes);
        }
        return this.captureSizes;
      }
      // Unlike the other properties, this setter never forwards to the device; it always replaces
      // the local list, even when bound. A bound instance refills whichever list is assigned here
      // on its next read.
      set {
        this.captureSizes = value;
      }
    }

    /// <summary>
    /// Returns the same text as Name. A fresh unbound instance gives the empty string, and when
    /// bound the device value is cast, so a non-string device value throws InvalidCastException.
    /// </summary>
    public override string ToString() {
      return (string)(this.parent == null ? this.name : Reflection.Helper.GetValue(this.parent, "Name", null));
    }

  }
}
