/*
 * Holds one DeviceSettings and one ImageSettings, each built by the constructors with this
 * instance's design-mode flag. The parameterless and bool constructors build the settings without
 * a source. The object constructor reads two parent properties by reflection, creates a default
 * instance of a property's declared type when its value is null, and wraps those sources with
 * design mode off. SetInternalValue passes a design-mode value on to whichever settings objects
 * are not null.
 */
using System;
using System.ComponentModel;

namespace CyraNia.Shared.ImgScan.WIA
{
  [EditorBrowsable(EditorBrowsableState.Never)]
  [Browsable(false)]
  public class WIAValues
  {
    private object parent;
    private DeviceSettings deviceSettings;
    private ImageSettings imageSettings;
    private bool designMode;

    public WIAValues()
    {
      this.designMode = false;
      this.deviceSettings = new DeviceSettings(this.designMode);
      this.imageSettings = new ImageSettings(this.designMode);
    }

    public WIAValues(bool designMode)
    {
      this.designMode = designMode;
      this.deviceSettings = new DeviceSettings(this.designMode);
      this.imageSettings = new ImageSettings(this.designMode);
    }

    public WIAValues(object parent)
    {
      this.parent = parent;
      this.designMode = false;
      object deviceSource = (object) null;
      object imageSource = (object) null;
      // With a null parent both sources stay null, and the settings are still built, from null
      // sources.
      if (this.parent != null)
      {
        deviceSource = ReflectionHelper.GetPropertyValue(this.parent, StringDecoder.Decode(654614593), (Type) null);
        // A null property value is replaced by a new instance of the property's declared type, so
        // the settings receive an object instead of null.
        if (deviceSource == null)
          deviceSource = Activator.CreateInstance(ReflectionHelper.GetPropertyType(this.parent, StringDecoder.Decode(654614593)));
        imageSource = ReflectionHelper.GetPropertyValue(this.parent, StringDecoder.Decode(654614633), (Type) null);
        if (imageSource == null)
          imageSource = Activator.CreateInstance(ReflectionHelper.GetPropertyType(this.parent, StringDecoder.Decode(654614633)));
      }
      this.deviceSettings = new DeviceSettings(deviceSource, this.designMode);
      this.imageSettings = new ImageSettings(imageSource, this.designMode);
    }

    public DeviceSettings WIADeviceSettings
    {
      get
      {
        return this.deviceSettings;
      }
      set
      {
        this.deviceSettings = value;
      }
    }

    public ImageSettings WIAImageSettings
    {
      get
      {
        return this.imageSettings;
      }
      set
      {
        this.imageSettings = value;
      }
    }

    /// <summary>
    /// Only the settings objects change; the designMode field keeps its constructor value. The null
    /// checks matter because the property setters accept null.
    /// </summary>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public void SetInternalValue(bool value)
    {
      if (this.deviceSettings != null)
        this.deviceSettings.SetDesignMode(value);
      if (this.imageSettings != null)
        this.imageSettings.SetDesignMode(value);
    }
  }
}
