/*
 * A Silverlight child window that lets the user choose barcode types, barcode orientations and
 * three decoder flags, and keeps those choices in isolated-storage application settings. On load
 * it fills two wrap panels with one checkbox per enumeration item, each tagged with that item's
 * value. It then ticks the boxes whose tags appear in the saved semicolon-separated strings. In
 * either panel, ticking the auto box unticks and disables the other boxes there, and unticking it
 * enables them again. OK saves and closes only when each panel has at least one box ticked; Cancel
 * closes without writing anything.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;

using System.Collections.Generic;
using System.Linq;

namespace CyraNia.SL.ImageEditor
{
	public partial class DlgBarDecoderSettings : ChildWindow
	{
		/// <summary>
		/// Application-wide isolated storage settings; values assigned here are written to storage
		/// when Save is called in SaveSettings.
		/// </summary>
		readonly System.IO.IsolatedStorage.IsolatedStorageSettings AppSettings;
		/// <summary>
		/// Tag values of the ticked type boxes, rebuilt by LoadSavedSettings and SaveSettings for
		/// the caller to read.
		/// </summary>
		List<int> m_SelectedBarcodeTypes;
		List<int> m_SelectedBarcodeOrientations;
		bool m_SelectedStopOnFirstResult;

		public DlgBarDecoderSettings()
		{
			AppSettings = System.IO.IsolatedStorage.IsolatedStorageSettings.ApplicationSettings;
			m_SelectedBarcodeTypes = new List<int>();
			m_SelectedBarcodeOrientations = new List<int>();
			m_SelectedStopOnFirstResult = false;

			InitializeComponent();
		}

		public List<int> SelectedBarcodeTypes
		{
			get { return m_SelectedBarcodeTypes; }
			set { m_SelectedBarcodeTypes = value; }
		}

		public List<int> SelectedBarcodeOrientations
		{
			get { return m_SelectedBarcodeOrientations; }
			set { m_SelectedBarcodeOrientations = value; }
		}

		public bool SelectedStopOnFirstResult
		{
			get { return m_SelectedStopOnFirstResult; }
			set { m_SelectedStopOnFirstResult = value; }
		}

		/// <summary>
		/// The checkboxes must exist before LoadSavedSettings runs, because it ticks them by
		/// walking the panel children.
		/// </summary>
		void ChildWindow_Loaded(object sender, RoutedEventArgs e)
		{
			LoadBarDecoderOptions();
			LoadSavedSettings();
		}

		void chkBarcodeType_Checked(object sender, System.Windows.RoutedEventArgs e)
		{
			if (sender != null) BarcodeTypeCheckedChanged(sender);
		}

		void chkBarcodeType_Unchecked(object sender, System.Windows.RoutedEventArgs e)
		{
			if (sender != null) BarcodeTypeCheckedChanged(sender);
		}

		void chkBarcodeOrientation_Unchecked(object sender, System.Windows.RoutedEventArgs e)
		{
			if (sender != null) BarcodeOrientationCheckedChanged(sender);
		}

		void chkBarcodeOrientation_Checked(object sender, System.Windows.RoutedEventArgs e)
		{
			if (sender != null) BarcodeOrientationCheckedChanged(sender);
		}

		void LoadBarDecoderOptions()
		{
			// The instance is created only so its Type can be passed to GetEnumerationNames.
			CyraNia.SL.Imaging.ImgBarDecoder.ICImageBarcodeType tbtype = new CyraNia.SL.Imaging.ImgBarDecoder.ICImageBarcodeType();
			List<CyraNia.SL.Utilities.EnumerationItem> tlist = CyraNia.SL.Utilities.Helper.GetEnumerationNames(tbtype.GetType());
			wpBarcodeTypes.Children.Clear();
			CheckBox chk = new CheckBox();
			chk.Checked += new System.Windows.RoutedEventHandler(chkBarcodeType_Checked);
			chk.Unchecked += new System.Windows.RoutedEventHandler(chkBarcodeType_Unchecked);
			chk.Width = 90;
			chk.Content = "AUTO";
			// Tag 0 marks the AUTO box, which BarcodeTypeCheckedChanged looks for.
			chk.Tag = 0;
			wpBarcodeTypes.Children.Add(chk);
			// Starts at index 1, so the first item returned by GetEnumerationNames gets no box of
			// its own and the AUTO box takes the first slot.
			for (int i = 1; i <= tlist.Count - 1; i++)
			{
				chk = new CheckBox();
				chk.Checked += new System.Windows.RoutedEventHandler(chkBarcodeType_Checked);
				chk.Unchecked += new System.Windows.RoutedEventHandler(chkBarcodeType_Unchecked);
				chk.Width = 90;
				chk.Content = tlist[i].Name;
				chk.Tag = tlist[i].Value;
				wpBarcodeTypes.Children.Add(chk);
			}

			CyraNia.SL.Imaging.ImgBarDecoder.ICImageBarcodeOrientation tboriantation = new CyraNia.SL.Imaging.ImgBarDecoder.ICImageBarcodeOrientation();
			List<CyraNia.SL.Utilities.EnumerationItem> tolist = CyraNia.SL.Utilities.Helper.GetEnumerationNames(tboriantation.GetType());
			wpBarcodeOrientations.Children.Clear();
			CheckBox chk2 = new CheckBox();
			chk2.Checked += new System.Windows.RoutedEventHandler(chkBarcodeOrientation_Checked);
			chk2.Unchecked += new System.Windows.RoutedEventHandler(chkBarcodeOrientation_Unchecked);
			chk2.Width = 120;
			chk2.Content = "Auto";
			// Tag -1 marks the orientation Auto box, which BarcodeOrientationCheckedChanged looks
			// for.
			chk2.Tag = -1;
			wpBarcodeOrientations.Children.Add(chk2);
			// Stops at Count - 2, so the last item gets no box; with 5 items, indexes 0 to 3 get
			// boxes.
			for (int i = 0; i <= tolist.Count - 2; i++)
			{
				chk2 = new CheckBox();
				chk2.Checked += new System.Windows.RoutedEventHandler(chkBarcodeOrientation_Checked);
				chk2.Unchecked += new System.Windows.RoutedEventHandler(chkBarcodeOrientation_Unchecked);
				chk2.Width = 120;
				chk2.Content = tolist[i].Name;
				chk2.Tag = tolist[i].Value;
				wpBarcodeOrientations.Children.Add(chk2);
			}
		}

		void LoadSavedSettings()
		{
			// With no saved value, "0" ticks the type box tagged 0, which is AUTO; for
			// orientations it ticks only a box whose enum value is 0, not Auto at -1.
			string selectedvalue = "0";
			if (AppSettings.Contains("ICBarDecoderType"))
				selectedvalue = AppSettings["ICBarDecoderType"].ToString();

			// Tags are matched as strings; for example, "3;7" splits into {"3","7"} and ticks the
			// boxes tagged 3 and 7.
			string[] vsplit = selectedvalue.Split(Convert.ToChar(";"));
			SelectedBarcodeTypes = new List<int>();
			foreach (CheckBox c in wpBarcodeTypes.Children)
			{
				if (vsplit.Contains(c.Tag.ToString()))
				{
					// Setting IsChecked raises the Checked handler, so ticking AUTO here disables
					// the boxes after it, though those may still be ticked later in this loop.
					c.IsChecked = true;
					SelectedBarcodeTypes.Add(Convert.ToInt32(c.Tag));
				}
			}

			string selectedvalue2 = "0";
			if (AppSettings.Contains("ICBarDecoderOrientation"))
				selectedvalue2 = AppSettings["ICBarDecoderOrientation"].ToString();

			string[] vsplit2 = selectedvalue2.Split(Convert.ToChar(";"));
			SelectedBarcodeOrientations = new List<int>();
			foreach (CheckBox c in wpBarcodeOrientations.Children)
			{
				if (vsplit2.Contains(c.Tag.ToString()))
				{
					c.IsChecked = true;
					SelectedBarcodeOrientations.Add(Convert.ToInt32(c.Tag));
				}
			}

			// When the key is missing, SelectedStopOnFirstResult keeps its earlier value.
			if (!AppSettings.Contains("ICBarDecoderStopOnFirstResult"))
				cbStopOnFirstResult.IsChecked = false;
			else
			{
				cbStopOnFirstResult.IsChecked = Convert.ToBoolean(AppSettings["ICBarDecoderStopOnFirstResult"]);
				SelectedStopOnFirstResult = cbStopOnFirstResult.IsChecked.Value;
			}

			if (!AppSettings.Contains("ICBarDecoderReadExtensiveSearch"))
				cbExtensiveSearch.IsChecked = false;
			else
			{
				cbExtensiveSearch.IsChecked = Convert.ToBoolean(AppSettings["ICBarDecoderReadExtensiveSearch"]);
			}

			if (!AppSettings.Contains("ICBarDecoderReadEnableCheckDigit"))
				cbEnableCheckDigit.IsChecked = false;
			else
			{
				cbEnableCheckDigit.IsChecked = Convert.ToBoolean(AppSettings["ICBarDecoderReadEnableCheckDigit"]);
			}
		}

		bool SaveSettings()
		{
			// Hides any message left from an earlier failed attempt before checking again.
			caBarcodeTypes.Close();
			caBarcodeOrientations.Close();

			string selectedvalue = string.Empty;
			SelectedBarcodeTypes = new List<int>();
			foreach (CheckBox c in wpBarcodeTypes.Children)
			{
				if (c.IsChecked.Value)
				{
					// For example, ticked tags 3 and 7 build "3;7;"; the trailing semicolon is cut
					// off before the value is stored.
					selectedvalue += c.Tag.ToString() + ";";
					SelectedBarcodeTypes.Add(Convert.ToInt32(c.Tag));
				}
			}
			// An empty string means no type box is ticked; returning false keeps the dialog open.
			if (string.IsNullOrEmpty(selectedvalue))
			{
				caBarcodeTypes.ErrorMessage = "Please specify a decode barcode type.";
				caBarcodeTypes.Show();
				return false;
			}
			else
				AppSettings["ICBarDecoderType"] = selectedvalue.Substring(0, selectedvalue.Length - 1);

			selectedvalue = string.Empty;
			SelectedBarcodeOrientations = new List<int>();
			foreach (CheckBox c in wpBarcodeOrientations.Children)
			{
				if (c.IsChecked.Value)
				{
					selectedvalue += c.Tag.ToString() + ";";
					SelectedBarcodeOrientations.Add(Convert.ToInt32(c.Tag));
				}
			}
			if (string.IsNullOrEmpty(selectedvalue))
			{
				caBarcodeOrientations.ErrorMessage = "Please specify a decode barcode orientation.";
				caBarcodeOrientations.Show();
				return false;
			}
			else
				AppSettings["ICBarDecoderOrientation"] = selectedvalue.Substring(0, selectedvalue.Length - 1);

			// The checkboxes are two-state, so IsChecked.Value is read directly.
			SelectedStopOnFirstResult = cbStopOnFirstResult.IsChecked.Value;
			AppSettings["ICBarDecoderStopOnFirstResult"] = SelectedStopOnFirstResult;
			AppSettings["ICBarDecoderReadExtensiveSearch"] = cbExtensiveSearch.IsChecked.Value;
			AppSettings["ICBarDecoderReadEnableCheckDigit"] = cbEnableCheckDigit.IsChecked.Value;

			// Writes all assigned keys to isolated storage in one step.
			AppSettings.Save();

			return true;
		}

		void BarcodeTypeCheckedChanged(object sender)
		{
			CheckBox chk = sender as CheckBox;
			// Only the AUTO box affects the other boxes; ticking any other type box changes
			// nothing else.
			if (Convert.ToInt32(chk.Tag) == 0)	// auto
			{
				foreach (CheckBox c in wpBarcodeTypes.Children)
				{
					if (!c.Equals(chk))
					{
						// Other boxes are unticked only when AUTO becomes ticked; unticking AUTO
						// just enables them again, still cleared.
						if (chk.IsChecked.Value)
							c.IsChecked = !chk.IsChecked.Value;
						c.IsEnabled = !chk.IsChecked.Value;
					}
				}
			}
		}

		void BarcodeOrientationCheckedChanged(object sender)
		{
			CheckBox chk = sender as CheckBox;
			// Same rule as for types, except the orientation auto box is tagged -1.
			if (Convert.ToInt32(chk.Tag) == -1)	// auto
			{
				foreach (CheckBox c in wpBarcodeOrientations.Children)
				{
					if (!c.Equals(chk))
					{
						if (chk.IsChecked.Value)
							c.IsChecked = !chk.IsChecked.Value;
						c.IsEnabled = !chk.IsChecked.Value;
					}
				}
			}
		}

		private void OKButton_Click(object sender, RoutedEventArgs e)
		{
			// When validation fails, DialogResult is left unset, so the window stays open with the
			// error shown.
			if (SaveSettings())
				this.DialogResult = true;
		}

		private void CancelButton_Click(object sender, RoutedEventArgs e)
		{
			this.DialogResult = false;
		}
	}
}
