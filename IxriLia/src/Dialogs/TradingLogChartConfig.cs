/*
 * Edits a chart-settings object in place through two-way WinForms bindings, and on cancel restores
 * it from a snapshot taken at construction. The constructor records the value-typed properties
 * before any binding exists. Load then binds the controls so every change is written straight into
 * the object. Colour buttons and theme presets also change the object, and the bindings carry
 * those changes back to the swatch text boxes. The history tab imports candle files, deletes
 * instruments on a background task, and shows the database size. The history depth is not bound:
 * it is kept apart in application settings and written only by Save.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using IxriLia.Dialogs.Helpers;
using IxriLia.Components;
using HistoryProviders;

using IxriLia.Dialogs;

using IxriLia.Dialogs.Components;

namespace IxriLia.Dialogs
{
	public partial class TradingLogChartConfig : Form
	{
		private TradingLogForm.TradingLogSettings TLSettings;
		/// <summary>
		/// Maps property names to their values when the dialog was built. Cancel_Button_Click
		/// restores from it. It holds only readable, writable properties whose type is not a class,
		/// so string and other reference-typed properties are never restored.
		/// </summary>
		private Dictionary<string, object> TLSettingsPrevState = new Dictionary<string, object>();
		
		/// <summary>
		/// Set once closing begins, so background continuations routed through Invoke stop touching
		/// the form.
		/// </summary>
		private bool FormIsClosing = false;
		
		public TradingLogChartConfig(TradingLogForm.TradingLogSettings TLSettings)
		{
			// The NumericUpDown text boxes are cast from Controls[1] and capped to the digit count
			// of each maximum: 12 months needs 2 digits, 100000 bars needs 6, and 2000 needs 4.
			this.InitializeComponent();
			
			((TextBox)this.HistoryDepthNumericUpDown.Controls[1]).MaxLength = 2;
			((TextBox)this.FramesLimit_NumericUpDown.Controls[1]).MaxLength = 6;
			((TextBox)this.LineThreshold_NumericUpDown.Controls[1]).MaxLength = 4;
			
			
			this.TLSettings = TLSettings;
			
			this.HistoryProvider_ComboBox.DataSource = QuotesHistory.ProviderList;
			
			// Lists the providers by their "name" member. The selected index is bound later, in
			// Load, to HistoryProviderIndex.
			this.HistoryProvider_ComboBox.DisplayMember = "name";
			
			// The snapshot is taken here, before Load adds bindings. Once bindings exist, the
			// controls' initial values could already have written into the settings object.
			foreach (PropertyInfo prop in typeof(TradingLogForm.TradingLogSettings).GetProperties())
			{
				if (prop.PropertyType.IsClass == false && prop.CanRead && prop.CanWrite)
				{
					this.TLSettingsPrevState.Add(prop.Name, prop.GetValue(TLSettings, null));
				}
			}
		}
		
		private void TradingLogChartConfig_Load(object sender, System.EventArgs e)
		{	
			// Each binding uses OnPropertyChanged, so a control change reaches TLSettings at once
			// and not only on validation. That is why Cancel has to undo it.
			this.HistoryProvider_ComboBox.DataBindings.Add("SelectedIndex", this.TLSettings, "HistoryProviderIndex", true, DataSourceUpdateMode.OnPropertyChanged);
			this.FramesLimit_NumericUpDown.DataBindings.Add("Value", this.TLSettings, "FramesLimit", true, DataSourceUpdateMode.OnPropertyChanged);
			this.LineThreshold_NumericUpDown.DataBindings.Add("Value", this.TLSettings, "LineThreshold", true, DataSourceUpdateMode.OnPropertyChanged);
			
			this.EndIntervalType_ComboBox.DataBindings.Add("SelectedIndex", this.TLSettings, "EndIntervalType", true, DataSourceUpdateMode.OnPropertyChanged);
			
			this.YValues_ComboBox.DataBindings.Add("SelectedIndex", this.TLSettings, "YAxisIndex", true, DataSourceUpdateMode.OnPropertyChanged);
			this.AntiAliasing_ComboBox.DataBindings.Add("SelectedIndex", this.TLSettings, "AntiAliasingIndex", true, DataSourceUpdateMode.OnPropertyChanged);
			
			// The swatch text boxes show each colour as their BackColor. The same binding carries
			// colours picked in ColorSelectorButton_Click back into TLSettings.
			this.BackColor_TB.DataBindings.Add("BackColor", this.TLSettings, "BackColor", true, DataSourceUpdateMode.OnPropertyChanged);
			this.BackSecondaryColor_TB.DataBindings.Add("BackColor", this.TLSettings, "BackSecondaryColor", true, DataSourceUpdateMode.OnPropertyChanged);
			this.BackColorArea_TB.DataBindings.Add("BackColor", this.TLSettings, "BackColorArea", true, DataSourceUpdateMode.OnPropertyChanged);
			this.BorderColor_TB.DataBindings.Add("BackColor", this.TLSettings, "BorderColor", true, DataSourceUpdateMode.OnPropertyChanged);
			this.TextColor_TB.DataBindings.Add("BackColor", this.TLSettings, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged);
			this.GridColor_TB.DataBindings.Add("BackColor", this.TLSettings, "GridColor", true, DataSourceUpdateMode.OnPropertyChanged);
			this.PriceColor_TB.DataBindings.Add("BackColor", this.TLSettings, "PriceColor", true, DataSourceUpdateMode.OnPropertyChanged);
			this.PriceUpColor_TB.DataBindings.Add("BackColor", this.TLSettings, "PriceUpColor", true, DataSourceUpdateMode.OnPropertyChanged);
			this.PriceDownColor_TB.DataBindings.Add("BackColor", this.TLSettings, "PriceDownColor", true, DataSourceUpdateMode.OnPropertyChanged);
			this.VolumeColor_TB.DataBindings.Add("BackColor", this.TLSettings, "VolumeColor", true, DataSourceUpdateMode.OnPropertyChanged);
			this.LongPositionColor_TB.DataBindings.Add("BackColor", this.TLSettings, "LongPositionColor", true, DataSourceUpdateMode.OnPropertyChanged);
			this.ShortPositionColor_TB.DataBindings.Add("BackColor", this.TLSettings, "ShortPositionColor", true, DataSourceUpdateMode.OnPropertyChanged);
			
			// Read directly, with no binding, because this value is saved only by SaveButton_Click
			// and never needs restoring.
			this.HistoryDepthNumericUpDown.Value = IxriLia.Properties.Settings.Default.TradingLogMaxHistoryDepth;
			this.HistoryDBInfoBS.DataSource = QuotesHistory.GetHistoryInfo();
			
			this.ShowDBSize();
		}
		
		private void TradingLogChartConfig_FormClosing(object sender, FormClosingEventArgs e)
		{
			FormIsClosing = true;
		}
		
		/// <summary>
		/// Hides Form.Invoke so that callers in this class, such as the delete continuation,
		/// forward to TryBeginInvoke only while FormIsClosing is false.
		/// </summary>
		public new void Invoke(Delegate method)
		{
			if (FormIsClosing == false)
				this.TryBeginInvoke(method);
		}
		
		public void Invoke(Delegate method, params object[] args)
		{
			if (FormIsClosing == false)
				this.TryBeginInvoke(method, args);
		}
		
		private void ShowDBSize()
		{
			long bytes = QuotesHistory.GetDBSize();
			
			this.DBSizeLabel.Text = FormHelper.BytesToString(bytes);
		}
		
		/// <summary>
		/// Finds the paired text box by name: "GridColor_ColorSelector" becomes "GridColor" +
		/// "_TB", which is "GridColor_TB". The search is recursive, so nested group boxes and tabs
		/// are covered.
		/// </summary>
		private void ColorSelectorButton_Click(object sender, EventArgs e)
		{
			if (sender is Button)
			{
				string name = (sender as Button).Name;
				
				if (name.Contains("_ColorSelector"))
				{
					// SingleOrDefault returns null when no control matches. It throws if more than
					// one control shares the name.
					var src = this.Controls.Find(name.Replace("_ColorSelector", String.Empty) + "_TB", true).SingleOrDefault();
					
					if (src != null)
					{
						// Places the colour dialog just right of this form: X = form X + form
						// width, at the same Y.
						this.Color_Dialog.Location = new Point(this.Location.X + this.Width, this.Location.Y);
						this.Color_Dialog.Color = src.BackColor;
						
						if (this.Color_Dialog.ShowDialog(this) == DialogResult.OK)
						{
							// Changing BackColor here fires the OnPropertyChanged binding, which
							// stores the chosen colour in TLSettings.
							src.BackColor = this.Color_Dialog.Color;
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Presets write the backing fields directly. Assigning a field runs no setter, so the
		/// bound text boxes stay stale until the BackColor reassignment at the end. An index
		/// outside 0 to 5 leaves every field as it was, but still performs that reassignment.
		/// </summary>
		private void ColorTheme_ComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{	
			switch (this.ColorTheme_ComboBox.SelectedIndex)
			{
				case 0: // Стандартная
					this.TLSettings._BackColor = -1;
					this.TLSettings._BackSecondaryColor = -1331;
					this.TLSettings._BackColorArea = -1;
					this.TLSettings._BorderColor = -16777216;
					this.TLSettings._TextColor = -16777216;
					this.TLSettings._GridColor = -4144960;
					this.TLSettings._PriceColor = -14774017;
					this.TLSettings._PriceUpColor = -1;
					this.TLSettings._PriceDownColor = -14774017;
					this.TLSettings._VolumeColor = -215999;
					this.TLSettings._LongPositionColor = -6751336;
					this.TLSettings._ShortPositionColor = -16181;
					break;
				case 1: // Черная на белом фоне
					this.TLSettings._BackColor = -1;
					this.TLSettings._BackSecondaryColor = -1;
					this.TLSettings._BackColorArea = -1;
					this.TLSettings._BorderColor = -8355712;
					this.TLSettings._TextColor = -16777216;
					this.TLSettings._GridColor = -2368549;
					this.TLSettings._PriceColor = -16777216;
					this.TLSettings._PriceUpColor = -1;
					this.TLSettings._PriceDownColor = -16777216;
					this.TLSettings._VolumeColor = -215999;
					this.TLSettings._LongPositionColor = -6751336;
					this.TLSettings._ShortPositionColor = -16181;
					break;
				case 2: // Зеленая на черном фоне
					this.TLSettings._BackColor = -16777216;
					this.TLSettings._BackSecondaryColor = -16777216;
					this.TLSettings._BackColorArea = -16777216;
					this.TLSettings._BorderColor = -5592406;
					this.TLSettings._TextColor = -1;
					this.TLSettings._GridColor = -8355712;
					this.TLSettings._PriceColor = -16711936;
					this.TLSettings._PriceUpColor = -16777216;
					this.TLSettings._PriceDownColor = -1;
					this.TLSettings._VolumeColor = -16711936;
					this.TLSettings._LongPositionColor = -16711808;
					this.TLSettings._ShortPositionColor = -32640;
					break;
				case 3: // Желтая на черном фоне
					this.TLSettings._BackColor = -16777216;
					this.TLSettings._BackSecondaryColor = -16777216;
					this.TLSettings._BackColorArea = -16777216;
					this.TLSettings._BorderColor = -4144960;
					this.TLSettings._TextColor = -1;
					this.TLSettings._GridColor = -8355712;
					this.TLSettings._PriceColor = -128;
					this.TLSettings._PriceUpColor = -16777216;
					this.TLSettings._PriceDownColor = -1;
					this.TLSettings._VolumeColor = -128;
					this.TLSettings._LongPositionColor = -16711808;
					this.TLSettings._ShortPositionColor = -32640;
					break;
				case 4: // Белая на синем фоне
					this.TLSettings._BackColor = -16744256;
					this.TLSettings._BackSecondaryColor = -16760704;
					this.TLSettings._BackColorArea = -16744256;
					this.TLSettings._BorderColor = -526345;
					this.TLSettings._TextColor = -1;
					this.TLSettings._GridColor = -2829100;
					this.TLSettings._PriceColor = -1;
					this.TLSettings._PriceUpColor = -16744256;
					this.TLSettings._PriceDownColor = -1;
					this.TLSettings._VolumeColor = -1;
					this.TLSettings._LongPositionColor = -6751336;
					this.TLSettings._ShortPositionColor = -16181;
					break;
				case 5: // Морская волна
					this.TLSettings._BackColor = -12550016;
					this.TLSettings._BackSecondaryColor = -16760704;
					this.TLSettings._BackColorArea = -1;
					this.TLSettings._BorderColor = -4144960;
					this.TLSettings._TextColor = -1;
					this.TLSettings._GridColor = -4144960;
					this.TLSettings._PriceColor = -9737365;
					this.TLSettings._PriceUpColor = -16711936;
					this.TLSettings._PriceDownColor = -65536;
					this.TLSettings._VolumeColor = -16744256;
					this.TLSettings._LongPositionColor = -8323200;
					this.TLSettings._ShortPositionColor = -32640;
					break;
				default:
					break;
			}
			
			this.TLSettings.BackColor = this.TLSettings.BackColor; // Вызываем срабатывание Биндинга
		}
		
		private void OpenFileButton_Click(object sender, System.EventArgs e)
		{
			var res = this.OpenHistoryFileDialog.ShowDialog();
			
			if (res == DialogResult.OK)
			{
				var file = this.OpenHistoryFileDialog.FileName;
				
				// Checked again after the dialog because the dialog returns a name only. File
				// access can still fail later and is caught below.
				if (File.Exists(file) == false)
				{
					MessageBox.Show(this, "Файл не найден.", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else
				{
					try
					{
						// Each validation failure throws a message-only Exception, so every
						// rejection ends in the same catch and its error box.
						List<IHistoryRow> quotes = HistoryProvidersHelper.LoadHistoryFromFile(file);
						
						if (quotes.Count == 0) 
						{
							throw new Exception("Отсутствуют данные для импорта");
						}
						
						// PER must equal 1 on every row. A single row with any other value rejects
						// the whole file before anything is written.
						if (quotes.Any(x => x.PER != 1))
						{
							throw new Exception("Файл должен содержать данные только о минутных свечах");
						}
						
						var first = quotes[0];
						
						// The first row's TICKER is used as the instrument code, and every other
						// row must match it.
						if (first.TICKER != string.Empty)
						{
							var SecCode = first.TICKER;
							
							if (quotes.Any(x => x.TICKER != SecCode))
							{
								throw new Exception("Файл должен содержать данные только по 1 инструменту");
							}
							else
							{
								// Добавление свечей в базу
								QuotesHistory.AddFramesToDB(quotes, SecCode);
								
								MessageBox.Show(this, String.Format("Добалено или обновлено {0} записей", quotes.Count), "Данные успешно импортированы", MessageBoxButtons.OK, MessageBoxIcon.Information);
								
								// Re-queries the history summary so the grid shows the new or
								// extended instrument range.
								this.HistoryDBInfoBS.DataSource = QuotesHistory.GetHistoryInfo();
							}
						}
					}
					catch (Exception ex)
					{
						MessageBox.Show(this, ex.Message, "Ошибка при импорте", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
		}
		
		/// <summary>
		/// Runs before the form closes, because Cancel_Button has DialogResult.Cancel. It writes
		/// each snapshot value back through the property setter so the bindings and any listeners
		/// see the restore. Properties absent from the snapshot are left as they are.
		/// </summary>
		private void Cancel_Button_Click(object sender, System.EventArgs e)
		{	
			foreach (PropertyInfo prop in typeof(TradingLogForm.TradingLogSettings).GetProperties())
			{
				if (prop.CanWrite)
				{
					if (this.TLSettingsPrevState.ContainsKey(prop.Name))
					{
						var currVal = prop.GetValue(TLSettings, null);
						var prevVal = this.TLSettingsPrevState[prop.Name];
						
						if (currVal != prevVal)
						{
							prop.SetValue(TLSettings, prevVal, null);
						}
					}
				}
			}
		}
		
		private void SaveButton_Click(object sender, System.EventArgs e)
		{
			// DialogResult is set before the settings save. Close then returns OK to the caller,
			// and TLSettings keeps the values the bindings already wrote.
			this.DialogResult = DialogResult.OK;
			
			// NumericUpDown yields a decimal. Its range is 1 to 12, so the conversion to int
			// cannot overflow.
			IxriLia.Properties.Settings.Default.TradingLogMaxHistoryDepth = Convert.ToInt32(this.HistoryDepthNumericUpDown.Value);
			
			IxriLia.Properties.Settings.Default.Save();
			
			this.Close();
		}
		
		private void DeleteHistoryTolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Current is null when the grid has no rows, and then nothing is deleted.
			QuotesHistory.HistoryDBInfo H = (QuotesHistory.HistoryDBInfo)this.HistoryDBInfoBS.Current;
			
			if (H != null)
			{
				// The row leaves the grid immediately. H was captured first, so the background
				// task still knows which SecID to delete.
				this.HistoryDBInfoBS.RemoveCurrent();
				
				// The delete and vacuum run off the UI thread. The continuation refreshes the size
				// label through the form's Invoke, which does nothing once the form is closing.
				Task.Factory.StartNew(() =>
				                      {
				                      	QuotesHistory.DeleteHistory(H.SecID);
				                      	
				                      	QuotesHistory.Vacuum();
				                      }).ContinueWith((a) => { Invoke(new Action(() => { ShowDBSize(); })); });
			}
		}
	}
}
