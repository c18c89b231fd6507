using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace CyraNia.WPF.ImageEditor;

[DesignTimeVisible(false)]
public sealed partial class DlgRGBValue : Window, IComponentConnector
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private double minimumValue;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private double maximumValue;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private double currentValue;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private double smallChange;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool useIntegerValues;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private double redValue;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private double greenValue;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private double blueValue;

	internal DlgRGBValue RootWindow;

	internal Grid LayoutGrid;

	internal Button OkButton;

	internal Button CancelButton;

	internal Slider RedSlider;

	internal TextBlock RedMaxText;

	internal TextBlock RedMidText;

	internal TextBlock RedMinText;

	internal TextBlock RedLabel;

	internal TextBlock RedValueText;

	internal Slider GreenSlider;

	internal TextBlock GreenMaxText;

	internal TextBlock GreenMidText;

	internal TextBlock GreenMinText;

	internal TextBlock GreenLabel;

	internal TextBlock GreenValueText;

	internal Slider BlueSlider;

	internal TextBlock BlueMaxText;

	internal TextBlock BlueMidText;

	internal TextBlock BlueMinText;

	internal TextBlock BlueLabel;

	internal TextBlock BlueValueText;

	private bool contentLoaded;

	public double GetMinimumValue()
	{
		return minimumValue;
	}

	public void SetMinimumValue(double value)
	{
		minimumValue = value;
	}

	public double GetMaximumValue()
	{
		return maximumValue;
	}

	public void SetMaximumValue(double value)
	{
		maximumValue = value;
	}

	public double GetCurrentValue()
	{
		return currentValue;
	}

	public void SetCurrentValue(double value)
	{
		currentValue = value;
	}

	public double GetSmallChange()
	{
		return smallChange;
	}

	public void SetSmallChange(double value)
	{
		smallChange = value;
	}

	public bool GetUseIntegerValues()
	{
		return useIntegerValues;
	}

	public void SetUseIntegerValues(bool value)
	{
		useIntegerValues = value;
	}

	public double GetRedValue()
	{
		return redValue;
	}

	public void SetRedValue(double value)
	{
		redValue = value;
	}

	public double GetGreenValue()
	{
		return greenValue;
	}

	public void SetGreenValue(double value)
	{
		greenValue = value;
	}

	public double GetBlueValue()
	{
		return blueValue;
	}

	public void SetBlueValue(double value)
	{
		blueValue = value;
	}

	private void OnWindowLoaded(object sender, RoutedEventArgs e)
	{
		RedSlider.Minimum = GetMinimumValue();
		RedSlider.Maximum = GetMaximumValue();
		RedSlider.Value = GetCurrentValue();
		RedSlider.SmallChange = GetSmallChange();
		GreenSlider.Minimum = GetMinimumValue();
		GreenSlider.Maximum = GetMaximumValue();
		GreenSlider.Value = GetCurrentValue();
		GreenSlider.SmallChange = GetSmallChange();
		BlueSlider.Minimum = GetMinimumValue();
		BlueSlider.Maximum = GetMaximumValue();
		BlueSlider.Value = GetCurrentValue();
		BlueSlider.SmallChange = GetSmallChange();
		RedMinText.Text = GetMinimumValue().ToString();
		GreenMinText.Text = GetMinimumValue().ToString();
		BlueMinText.Text = GetMinimumValue().ToString();
		bool flag = GetUseIntegerValues();
		if (flag)
		{
			RedMidText.Text = Convert.ToString(Convert.ToInt32((GetMinimumValue() + GetMaximumValue()) / 2.0));
			GreenMidText.Text = Convert.ToString(Convert.ToInt32((GetMinimumValue() + GetMaximumValue()) / 2.0));
			BlueMidText.Text = Convert.ToString(Convert.ToInt32((GetMinimumValue() + GetMaximumValue()) / 2.0));
		}
		else
		{
			RedMidText.Text = Convert.ToString((GetMinimumValue() + GetMaximumValue()) / 2.0);
			GreenMidText.Text = Convert.ToString((GetMinimumValue() + GetMaximumValue()) / 2.0);
			BlueMidText.Text = Convert.ToString((GetMinimumValue() + GetMaximumValue()) / 2.0);
		}
		RedMaxText.Text = GetMaximumValue().ToString();
		GreenMaxText.Text = GetMaximumValue().ToString();
		BlueMaxText.Text = GetMaximumValue().ToString();
	}

	private void OnRedSliderValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
	{
		bool flag = GetUseIntegerValues();
		if (flag)
		{
			SetRedValue(Convert.ToInt32(e.NewValue));
			flag = RedValueText != null;
			if (flag)
			{
				RedValueText.Text = GetRedValue().ToString();
			}
		}
		else
		{
			SetRedValue(e.NewValue);
			flag = RedValueText != null;
			if (flag)
			{
				RedValueText.Text = string.Format(ResourceStrings.DecodeString(1056608787), GetRedValue());
			}
		}
	}

	private void OnOkButtonClick(object sender, RoutedEventArgs e)
	{
		DialogResult = true;
	}

	[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
	[DebuggerNonUserCode]
	public void InitializeComponent()
	{
		bool flag = contentLoaded;
		if (!flag)
		{
			contentLoaded = true;
			Uri resourceLocator = new Uri(ResourceStrings.DecodeString(1056608769), UriKind.Relative);
			Application.LoadComponent(this, resourceLocator);
		}
	}

	[DebuggerNonUserCode]
	[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
	[EditorBrowsable(EditorBrowsableState.Never)]
	void IComponentConnector.Connect(int connectionId, object target)
	{
		switch (connectionId)
		{
		case 1:
			RootWindow = (DlgRGBValue)target;
			RootWindow.Loaded += new RoutedEventHandler(OnWindowLoaded);
			break;
		case 2:
			LayoutGrid = (Grid)target;
			break;
		case 3:
			OkButton = (Button)target;
			OkButton.Click += new RoutedEventHandler(OnOkButtonClick);
			break;
		case 4:
			CancelButton = (Button)target;
			CancelButton.Click += new RoutedEventHandler((sender, e) =>
			{
				DialogResult = false;
			});
			break;
		case 5:
			RedSlider = (Slider)target;
			RedSlider.ValueChanged += new RoutedPropertyChangedEventHandler<double>(OnRedSliderValueChanged);
			break;
		case 6:
			RedMaxText = (TextBlock)target;
			break;
		case 7:
			RedMidText = (TextBlock)target;
			break;
		case 8:
			RedMinText = (TextBlock)target;
			break;
		case 9:
			RedLabel = (TextBlock)target;
			break;
		case 10:
			RedValueText = (TextBlock)target;
			break;
		case 11:
			GreenSlider = (Slider)target;
			GreenSlider.ValueChanged += new RoutedPropertyChangedEventHandler<double>((sender, e) =>
			{
				bool flag = GetUseIntegerValues();
				if (flag)
				{
					SetGreenValue(Convert.ToInt32(e.NewValue));
					flag = GreenValueText != null;
					if (flag)
					{
						GreenValueText.Text = GetGreenValue().ToString();
					}
				}
				else
				{
					SetGreenValue(e.NewValue);
					flag = GreenValueText != null;
					if (flag)
					{
						GreenValueText.Text = string.Format(ResourceStrings.DecodeString(1056608787), GetGreenValue());
					}
				}
			});
			break;
		case 12:
			GreenMaxText = (TextBlock)target;
			break;
		case 13:
			GreenMidText = (TextBlock)target;
			break;
		case 14:
			GreenMinText = (TextBlock)target;
			break;
		case 15:
			GreenLabel = (TextBlock)target;
			break;
		case 16:
			GreenValueText = (TextBlock)target;
			break;
		case 17:
			BlueSlider = (Slider)target;
			BlueSlider.ValueChanged += new RoutedPropertyChangedEventHandler<double>((sender, e) =>
			{
				bool flag = GetUseIntegerValues();
				if (flag)
				{
					SetBlueValue(Convert.ToInt32(e.NewValue));
					flag = BlueValueText != null;
					if (flag)
					{
						BlueValueText.Text = GetBlueValue().ToString();
					}
				}
				else
				{
					SetBlueValue(e.NewValue);
					flag = BlueValueText != null;
					if (flag)
					{
						BlueValueText.Text = string.Format(ResourceStrings.DecodeString(1056608787), GetBlueValue());
					}
				}
			});
			break;
		case 18:
			BlueMaxText = (TextBlock)target;
			break;
		case 19:
			BlueMidText = (TextBlock)target;
			break;
		case 20:
			BlueMinText = (TextBlock)target;
			break;
		case 21:
			BlueLabel = (TextBlock)target;
			break;
		case 22:
			BlueValueText = (TextBlock)target;
			break;
		default:
			contentLoaded = true;
			break;
		}
	}
}
