using CyraNia.WPF.Utilities;

namespace CyraNia.WPF.ImageEditor.UserControls
{
	[System.ComponentModel.DesignTimeVisible(false)]
	public sealed partial class ucSingleValuePreview : System.Windows.Controls.UserControl
	{
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private MainWindow mainWindow;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private CyraNia.WPF.Imaging.ImgEdit imageEditor;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private FilterKind filterKind;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string unitSuffix;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool integerValues;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string checkBoxText;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool previewEnabled;
		private bool initialFilterApplied = false;
		private bool autoApply = true;
		private double valueScale = 1d;
		private double currentValue = 0d;
		private double minimumValue = 0d;
		private double maximumValue = 0d;
		private double smallStep = 1d;
		private double largeStep = 1d;
		private bool isLoading = false;
		internal System.Windows.Controls.Image previewImage;
		internal System.Windows.Controls.StackPanel optionsPanel;
		internal System.Windows.Controls.TextBlock minimumLabel;
		internal System.Windows.Controls.TextBlock maximumLabel;
		internal System.Windows.Controls.Slider valueSlider;
		internal System.Windows.Controls.TextBlock valueLabel;
		internal System.Windows.Controls.CheckBox toggleCheckBox;
		internal System.Windows.Controls.Button applyButton;
		internal System.Windows.Controls.Button cancelButton;

		public ucSingleValuePreview()
		{
			this.BuildLayout();
			this.Loaded += new System.Windows.RoutedEventHandler(this.OnLoaded);
		}

		private void BuildLayout()
		{
			System.Windows.Controls.Grid root = new System.Windows.Controls.Grid();
			root.RowDefinitions.Add(new System.Windows.Controls.RowDefinition { Height = new System.Windows.GridLength(1, System.Windows.GridUnitType.Star) });
			root.RowDefinitions.Add(new System.Windows.Controls.RowDefinition { Height = System.Windows.GridLength.Auto });
			root.RowDefinitions.Add(new System.Windows.Controls.RowDefinition { Height = System.Windows.GridLength.Auto });

			this.previewImage = new System.Windows.Controls.Image
			{
				Width = 240,
				Height = 240,
				Stretch = System.Windows.Media.Stretch.Uniform,
				Margin = new System.Windows.Thickness(5)
			};
			System.Windows.Controls.Grid.SetRow(this.previewImage, 0);
			root.Children.Add(this.previewImage);

			this.optionsPanel = new System.Windows.Controls.StackPanel { Margin = new System.Windows.Thickness(5) };
			System.Windows.Controls.Grid.SetRow(this.optionsPanel, 1);
			root.Children.Add(this.optionsPanel);

			System.Windows.Controls.DockPanel rangePanel = new System.Windows.Controls.DockPanel { LastChildFill = false };
			this.minimumLabel = new System.Windows.Controls.TextBlock();
			System.Windows.Controls.DockPanel.SetDock(this.minimumLabel, System.Windows.Controls.Dock.Left);
			rangePanel.Children.Add(this.minimumLabel);
			this.maximumLabel = new System.Windows.Controls.TextBlock();
			System.Windows.Controls.DockPanel.SetDock(this.maximumLabel, System.Windows.Controls.Dock.Right);
			rangePanel.Children.Add(this.maximumLabel);
			this.optionsPanel.Children.Add(rangePanel);

			this.valueSlider = new System.Windows.Controls.Slider { Margin = new System.Windows.Thickness(0, 2, 0, 2) };
			this.optionsPanel.Children.Add(this.valueSlider);

			this.valueLabel = new System.Windows.Controls.TextBlock { HorizontalAlignment = System.Windows.HorizontalAlignment.Center };
			this.optionsPanel.Children.Add(this.valueLabel);

			this.toggleCheckBox = new System.Windows.Controls.CheckBox
			{
				Visibility = System.Windows.Visibility.Collapsed,
				Margin = new System.Windows.Thickness(0, 5, 0, 0)
			};
			this.optionsPanel.Children.Add(this.toggleCheckBox);

			System.Windows.Controls.StackPanel buttonsPanel = new System.Windows.Controls.StackPanel
			{
				Orientation = System.Windows.Controls.Orientation.Horizontal,
				HorizontalAlignment = System.Windows.HorizontalAlignment.Right,
				Margin = new System.Windows.Thickness(5)
			};
			System.Windows.Controls.Grid.SetRow(buttonsPanel, 2);
			root.Children.Add(buttonsPanel);

			this.applyButton = new System.Windows.Controls.Button
			{
				Content = "Apply",
				MinWidth = 75,
				Margin = new System.Windows.Thickness(0, 0, 5, 0)
			};
			buttonsPanel.Children.Add(this.applyButton);

			this.cancelButton = new System.Windows.Controls.Button
			{
				Content = "Cancel",
				MinWidth = 75
			};
			buttonsPanel.Children.Add(this.cancelButton);

			this.valueSlider.ValueChanged += new System.Windows.RoutedPropertyChangedEventHandler<double>(this.valueSlider_ValueChanged);
			this.toggleCheckBox.Checked += new System.Windows.RoutedEventHandler(this.toggleCheckBox_CheckedChanged);
			this.toggleCheckBox.Unchecked += new System.Windows.RoutedEventHandler(this.toggleCheckBox_CheckedChanged);
			this.applyButton.Click += new System.Windows.RoutedEventHandler(this.applyButton_Click);
			this.cancelButton.Click += new System.Windows.RoutedEventHandler(this.cancelButton_Click);

			this.Content = root;
		}

		internal void DetachHandlers(bool disposing)
		{
			this.Loaded -= new System.Windows.RoutedEventHandler(this.OnLoaded);
			if (this.GetImageEditor() != null)
			{
				this.GetImageEditor().PagePreviewRequested -= new CyraNia.WPF.Imaging.ImgEdit.PagePreviewRequestedEventHandler(this.OnPagePreviewRequested);
			}
		}

		public MainWindow GetMainWindow()
		{
			return this.mainWindow;
		}

		public void SetMainWindow(MainWindow value)
		{
			this.mainWindow = value;
		}

		public CyraNia.WPF.Imaging.ImgEdit GetImageEditor()
		{
			return this.imageEditor;
		}

		public void SetImageEditor(CyraNia.WPF.Imaging.ImgEdit value)
		{
			this.imageEditor = value;
		}

		public FilterKind GetFilterKind()
		{
			return this.filterKind;
		}

		public void SetFilterKind(FilterKind value)
		{
			this.filterKind = value;
		}

		public bool IsSliderHidden()
		{
			return this.valueSlider.Visibility == System.Windows.Visibility.Visible;
		}

		public void SetControlsVisible(bool visible)
		{
			System.Windows.Visibility visibility = visible ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
			this.Visibility = visibility;
			this.valueSlider.Visibility = visibility;
			this.minimumLabel.Visibility = visibility;
			this.maximumLabel.Visibility = visibility;
			this.valueLabel.Visibility = visibility;
		}

		public bool GetAutoApply()
		{
			return this.autoApply;
		}

		public void SetAutoApply(bool value)
		{
			this.autoApply = value;
		}

		public string GetUnitSuffix()
		{
			return this.unitSuffix;
		}

		public void SetUnitSuffix(string value)
		{
			this.unitSuffix = value;
		}

		public double GetMinimumValue()
		{
			return this.minimumValue;
		}

		public void SetMinimumValue(double value)
		{
			this.minimumValue = value;
		}

		public double GetMaximumValue()
		{
			return this.maximumValue;
		}

		public void SetMaximumValue(double value)
		{
			this.maximumValue = value;
		}

		public double GetSmallStep()
		{
			return this.smallStep;
		}

		public void SetSmallStep(double value)
		{
			this.smallStep = value;
		}

		public double GetLargeStep()
		{
			return this.largeStep;
		}

		public void SetLargeStep(double value)
		{
			this.largeStep = value;
		}

		public double GetCurrentValue()
		{
			return this.currentValue;
		}

		public void SetCurrentValue(double value)
		{
			this.currentValue = value;
		}

		public bool GetIntegerValues()
		{
			return this.integerValues;
		}

		public void SetIntegerValues(bool value)
		{
			this.integerValues = value;
		}

		public double GetValueScale()
		{
			return this.valueScale;
		}

		public void SetValueScale(double value)
		{
			if (value != 0.0)
			{
				this.valueScale = value;
			}
			else
			{
				this.valueScale = 1.0;
			}
		}

		public string GetCheckBoxText()
		{
			return this.checkBoxText;
		}

		public void SetCheckBoxText(string value)
		{
			this.checkBoxText = value;
		}

		public bool GetPreviewEnabled()
		{
			return this.previewEnabled;
		}

		public void SetPreviewEnabled(bool value)
		{
			this.previewEnabled = value;
		}

		private void OnLoaded(object sender, System.EventArgs e)
		{
			bool hideOptions = !this.autoApply && string.IsNullOrEmpty(this.GetCheckBoxText());
			if (hideOptions)
			{
				this.optionsPanel.Visibility = (this.autoApply ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed);
			}
			else if (!this.autoApply)
			{
				this.valueSlider.Visibility = System.Windows.Visibility.Collapsed;
				this.minimumLabel.Visibility = System.Windows.Visibility.Collapsed;
				this.maximumLabel.Visibility = System.Windows.Visibility.Collapsed;
				this.valueLabel.Visibility = System.Windows.Visibility.Collapsed;
			}
			if (!string.IsNullOrEmpty(this.GetCheckBoxText()))
			{
				this.toggleCheckBox.Visibility = System.Windows.Visibility.Visible;
				this.toggleCheckBox.Content = this.GetCheckBoxText();
			}
			this.valueSlider.Value = (double)((int)(this.currentValue * this.valueScale));
			this.valueSlider.Minimum = (double)((int)(this.minimumValue * this.valueScale));
			this.valueSlider.Maximum = (double)((int)(this.maximumValue * this.valueScale));
			this.valueSlider.SmallChange = (double)((int)this.smallStep);
			this.valueSlider.LargeChange = (double)((int)this.largeStep);
			this.minimumLabel.Text = this.minimumValue.ToString() + this.GetUnitSuffix();
			this.maximumLabel.Text = this.maximumValue.ToString() + this.GetUnitSuffix();
			this.valueLabel.Text = this.GetCurrentValue().ToString() + this.GetUnitSuffix();
			this.isLoading = true;
			if (this.GetImageEditor() != null)
			{
				this.GetImageEditor().PagePreviewRequested += new CyraNia.WPF.Imaging.ImgEdit.PagePreviewRequestedEventHandler(this.OnPagePreviewRequested);
				this.GetImageEditor().PagePreviewSize = new System.Windows.Size(this.previewImage.Width, this.previewImage.Height);
				this.GetImageEditor().GetImagePagePreview();
			}
		}

		private void toggleCheckBox_CheckedChanged(object sender, System.Windows.RoutedEventArgs e)
		{
			this.SetPreviewEnabled(this.toggleCheckBox.IsChecked.Value);
			this.ApplyFilter(true);
		}

		private void OnPagePreviewRequested(object sender, CyraNia.WPF.Imaging.ImageRequestedEventArgs e)
		{
			using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream(e.ImageByteArray))
			{
				System.Windows.Media.Imaging.BitmapImage bitmapImage = new System.Windows.Media.Imaging.BitmapImage();
				bitmapImage.BeginInit();
				bitmapImage.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.OnLoad;
				bitmapImage.StreamSource = memoryStream;
				bitmapImage.EndInit();
				this.previewImage.Source = bitmapImage;
			}
			if ((!this.autoApply || this.isLoading) && !this.initialFilterApplied)
			{
				this.initialFilterApplied = true;
				this.ApplyFilter(true);
			}
			this.isLoading = false;
		}

		private void ApplyFilter(bool preview)
		{
			switch (this.GetFilterKind())
			{
			case FilterKind.Contrast:
				this.GetImageEditor().FilterContrast((sbyte)this.valueSlider.Value, preview);
				break;
			case FilterKind.Invert:
				this.GetImageEditor().FilterInvert(preview);
				break;
			case FilterKind.Smoothing:
				this.GetImageEditor().FilterSmooth(preview);
				break;
			case FilterKind.Brightness:
				this.GetImageEditor().FilterBrightness(this.valueSlider.Value.ToInt(), preview);
				break;
			case FilterKind.AutoThreshold:
				this.GetImageEditor().FilterAutoThreshold(preview);
				break;
			case FilterKind.GrayScale:
				this.GetImageEditor().FilterGrayScale(preview);
				break;
			case FilterKind.Sharpen:
				this.GetImageEditor().FilterSharpen(preview);
				break;
			case FilterKind.Median:
				if (this.valueSlider.Value % 2.0 == 0.0)
				{
					this.valueSlider.Value += 1.0;
				}
				else
				{
					this.GetImageEditor().FilterMedian(this.valueSlider.Value.ToInt(), preview);
				}
				break;
			case FilterKind.BlackWhite:
				this.GetImageEditor().FilterBlackAndWhite((float)(this.valueSlider.Value / this.GetValueScale()), preview);
				break;
			case FilterKind.BayerDithering:
				this.GetImageEditor().FilterBayerDithering(preview);
				break;
			case FilterKind.FloydSteinbergDithering:
				this.GetImageEditor().FilterFloydSteinbergDithering(preview);
				break;
			case FilterKind.OrderedDithering:
				this.GetImageEditor().FilterOrderedDithering(preview);
				break;
			case FilterKind.EdgeHomogeneity:
				this.GetImageEditor().FilterEdgeHomogeneity((byte)this.valueSlider.Value, preview);
				break;
			case FilterKind.MeanRemoval:
				this.GetImageEditor().FilterMeanRemoval(this.valueSlider.Value.ToInt(), preview);
				break;
			case FilterKind.EdgeDetectQuick:
				this.GetImageEditor().FilterEdgeDetectQuick(preview);
				break;
			case FilterKind.RandomJitter:
				this.GetImageEditor().FilterRandomJitter((byte)this.valueSlider.Value, preview);
				break;
			case FilterKind.Moire:
				this.GetImageEditor().FilterMoire(this.valueSlider.Value / 10.0, preview);
				break;
			case FilterKind.EdgeHorizontal:
				this.GetImageEditor().FilterEdgeHorizontal(preview);
				break;
			case FilterKind.EdgeVertical:
				this.GetImageEditor().FilterEdgeVertical(preview);
				break;
			case FilterKind.EdgeKirsch:
				this.GetImageEditor().FilterEdgeKirsh((byte)this.valueSlider.Value, preview);
				break;
			case FilterKind.EdgePrewitt:
				this.GetImageEditor().FilterEdgePrewitt((byte)this.valueSlider.Value, preview);
				break;
			case FilterKind.EdgeSobel:
				this.GetImageEditor().FilterEdgeSobell((byte)this.valueSlider.Value, preview);
				break;
			case FilterKind.CharImprovement:
				this.GetImageEditor().FilterCharImprovement((byte)this.valueSlider.Value, preview);
				break;
			case FilterKind.EdgeDifference:
				this.GetImageEditor().FilterEdgeDifference((byte)this.valueSlider.Value, preview);
				break;
			case FilterKind.EdgeEnhance:
				this.GetImageEditor().FilterEdgeEnhance((byte)this.valueSlider.Value, preview);
				break;
			case FilterKind.SwirlFilter:
				this.GetImageEditor().FilterSwirl((double)((byte)this.valueSlider.Value) / this.valueScale, this.toggleCheckBox.IsChecked.Value, preview);
				break;
			case FilterKind.Sphere:
				this.GetImageEditor().FilterSphere(true, preview);
				break;
			case FilterKind.TimeWarp:
				this.GetImageEditor().FilterTimeWarp((byte)this.valueSlider.Value, this.toggleCheckBox.IsChecked.Value, preview);
				break;
			case FilterKind.Water:
				this.GetImageEditor().FilterWater((short)((byte)this.valueSlider.Value), this.toggleCheckBox.IsChecked.Value, preview);
				break;
			case FilterKind.Pixelate:
				this.GetImageEditor().FilterPixelate((short)((byte)this.valueSlider.Value), this.toggleCheckBox.IsChecked.Value, preview);
				break;
			case FilterKind.GaussianBlur:
				this.GetImageEditor().FilterGaussianBlur((int)this.valueSlider.Value, preview);
				break;
			case FilterKind.AutoCrop:
				this.GetImageEditor().AutoCropImage(preview);
				break;
			case FilterKind.Erode:
				if (this.valueSlider.Value.ToInt() % 2 == 0)
				{
					this.valueSlider.Value = (double)(this.valueSlider.Value.ToInt() + 1);
				}
				else
				{
					this.GetImageEditor().FilterErode(this.valueSlider.Value.ToInt(), true, true, true, preview);
				}
				break;
			case FilterKind.Dilate:
				if (this.valueSlider.Value.ToInt() % 2 == 0)
				{
					this.valueSlider.Value = (double)(this.valueSlider.Value.ToInt() + 1);
				}
				else
				{
					this.GetImageEditor().FilterDilate(this.valueSlider.Value.ToInt(), true, true, true, preview);
				}
				break;
			}
		}

		private void applyButton_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			this.ApplyFilter(false);
			this.GetMainWindow().ShowPreviewPanel(false, 0, 0);
		}

		private void cancelButton_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			this.GetMainWindow().ShowPreviewPanel(false, 0, 0);
		}

		private void valueSlider_ValueChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<double> e)
		{
			if (this.smallStep == 2.0 && this.valueSlider.Value % 2.0 == 0.0)
			{
				this.valueSlider.Value += 1.0;
			}
			if (this.GetIntegerValues())
			{
				int value = System.Convert.ToInt32(this.valueSlider.Value);
				this.SetCurrentValue((double)value);
				if (this.valueLabel != null)
				{
					this.valueLabel.Text = value.ToString() + this.GetUnitSuffix();
				}
			}
			else
			{
				this.SetCurrentValue(this.valueSlider.Value / this.GetValueScale());
				if (this.valueLabel != null)
				{
					this.valueLabel.Text = string.Format(ResourceStrings.DecodeString(1056608787), this.GetCurrentValue()) + this.GetUnitSuffix();
				}
			}
			this.ApplyFilter(true);
		}
	}
}
namespace CyraNia.WPF.ImageEditor.InfoManager
{
	[System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "4.0.0.0"), System.ServiceModel.ServiceContract(Namespace = "http://webservices.vendor.example/webservices/", ConfigurationName = "InfoManager.galriRenSoap")]
	public interface galriRenSoap
	{
		[System.ServiceModel.OperationContract(Action = "http://webservices.vendor.example/webservices/ActivateFreeLicense", ReplyAction = "*")]
		ActivateFreeLicenseResponse ActivateFreeLicense(ActivateFreeLicenseRequest request);
		[System.ServiceModel.OperationContract(AsyncPattern = true, Action = "http://webservices.vendor.example/webservices/ActivateFreeLicense", ReplyAction = "*")]
		System.IAsyncResult BeginActivateFreeLicense(ActivateFreeLicenseRequest request, System.AsyncCallback callback, object asyncState);
		ActivateFreeLicenseResponse EndActivateFreeLicense(System.IAsyncResult result);
	}
}
namespace CyraNia.WPF.ImageEditor.Shared
{
	public enum EventSource
	{
		None,
		PreviousPage,
		NextPage,
		RotateLeft,
		RotateRight,
		Flip = 5,
		DeletePage = 9,
		MoreZoom = 10,
		LessZoom = 12,
		Deskew = 14,
		AutoRotation,
		SaveImage
	}
}
