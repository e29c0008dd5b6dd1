/*
 * Runs a modal options dialog for a desktop ruler. Option_Load copies a Setting object into the
 * controls, and okButton_Click copies the common values back when the user confirms. The six
 * positions in positionList (top, bottom, left, right and the two diagonals) share one set of
 * border, marker and numeric controls. Selecting a position makes OpenEdgeSetting load that
 * position's EdgeSetting into those controls. Each later control change makes SaveEdgeSetting
 * write the controls back through the same lookup and redraw the preview. The opening flag stops
 * that write-back while the controls are being filled.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Zalbemex.Tools.DesktopRuler
{
	/// <summary>
	/// ｵﾌﾟｼｮﾝ画面
	/// </summary>
	public class Option : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Label xLocationLabel;
		private System.Windows.Forms.Label yLocationLabel;
		private System.Windows.Forms.Label heightLabel;
		private System.Windows.Forms.Label widthLabel;
		private System.Windows.Forms.Label rulerColorLabel;
		private System.Windows.Forms.Panel rulerColorView;
		private System.Windows.Forms.Button rulerColorButton;
		private System.Windows.Forms.Label rulerOpacityLabel;
		private System.Windows.Forms.TrackBar rulerOpacityValue;
		private System.Windows.Forms.CheckBox topMostEnabled;
		private System.Windows.Forms.ListBox positionList;
		private System.Windows.Forms.Label positionLabel;
		private System.Windows.Forms.CheckBox borderEnabled;
		private System.Windows.Forms.GroupBox borderBox;
		private System.Windows.Forms.Label borderSizeUnitLabel;
		private System.Windows.Forms.Button borderColorButton;
		private System.Windows.Forms.Panel borderColorView;
		private System.Windows.Forms.NumericUpDown borderSizeValue;
		private System.Windows.Forms.Label borderColorLabel;
		private System.Windows.Forms.Label borderSizeLabel;
		private System.Windows.Forms.GroupBox markerBox;
		private System.Windows.Forms.Label markerSizeUnitLabel;
		private System.Windows.Forms.NumericUpDown markerSizeValue;
		private System.Windows.Forms.Label markerSizeLabel;
		private System.Windows.Forms.Label markerIntervalUnitLabel;
		private System.Windows.Forms.Button markerColorButton;
		private System.Windows.Forms.Panel markerColorView;
		private System.Windows.Forms.NumericUpDown markerIntervalValue;
		private System.Windows.Forms.Label markerColorLabel;
		private System.Windows.Forms.CheckBox markerEnabled;
		private System.Windows.Forms.Label markerIntervalLabel;
		private System.Windows.Forms.GroupBox numericBox;
		private System.Windows.Forms.Button numericFontButton;
		private System.Windows.Forms.Label numericFontLabel;
		private System.Windows.Forms.Label numericOffsetUnitLabel;
		private System.Windows.Forms.NumericUpDown numericOffsetValue;
		private System.Windows.Forms.Label numericOffsetLabel;
		private System.Windows.Forms.Label numericIntervalUnitLabel;
		private System.Windows.Forms.Button numericColorButton;
		private System.Windows.Forms.Panel numericColorView;
		private System.Windows.Forms.NumericUpDown numericIntervalValue;
		private System.Windows.Forms.Label numericColorLabel;
		private System.Windows.Forms.CheckBox numericEnabled;
		private System.Windows.Forms.Label numericIntervalLabel;
		private System.Windows.Forms.Label settingLabel;
		private System.Windows.Forms.GroupBox basicBox;
		private System.Windows.Forms.Label rulerOpacityDisplay;
		private System.Windows.Forms.Label previewLabel;
		private System.Windows.Forms.Panel previewArea;
		private System.Windows.Forms.NumericUpDown xLocationValue;
		private System.Windows.Forms.Label xLocationUnitLabel;
		private System.Windows.Forms.Label yLocationUnitLabel;
		private System.Windows.Forms.NumericUpDown yLocationValue;
		private System.Windows.Forms.Label widthUnitLabel;
		private System.Windows.Forms.NumericUpDown widthValue;
		private System.Windows.Forms.Label heightUnitLabel;
		private System.Windows.Forms.NumericUpDown heightValue;
		private System.Windows.Forms.TextBox numericFontView;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Object edited by the dialog. It must be assigned through the Setting property before the
		/// form loads, because Option_Load reads it only once.
		/// </summary>
		private Setting setting = new Setting();
		/// <summary>
		/// True only while OpenEdgeSetting fills the per-position controls. Their change handlers
		/// call SaveEdgeSetting, which returns early while this is set, so half-loaded controls are
		/// not written into the selected position.
		/// </summary>
		private bool opening = false;

		/// <summary>コンストラクタ</summary>
		public Option()
		{
			// Builds the controls only; their real values come from setting in Option_Load.
			InitializeComponent();
		}

		/// <summary>後始末処理</summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null) components.Dispose();
			base.Dispose(disposing);
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Option));
			this.rulerColorLabel = new System.Windows.Forms.Label();
			this.rulerColorView = new System.Windows.Forms.Panel();
			this.rulerColorButton = new System.Windows.Forms.Button();
			this.rulerOpacityLabel = new System.Windows.Forms.Label();
			this.rulerOpacityValue = new System.Windows.Forms.TrackBar();
			this.topMostEnabled = new System.Windows.Forms.CheckBox();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.xLocationLabel = new System.Windows.Forms.Label();
			this.yLocationLabel = new System.Windows.Forms.Label();
			this.heightLabel = new System.Windows.Forms.Label();
			this.widthLabel = new System.Windows.Forms.Label();
			this.positionList = new System.Windows.Forms.ListBox();
			this.positionLabel = new System.Windows.Forms.Label();
			this.borderEnabled = new System.Windows.Forms.CheckBox();
			this.borderBox = new System.Windows.Forms.GroupBox();
			this.borderSizeUnitLabel = new System.Windows.Forms.Label();
			this.borderColorButton = new System.Windows.Forms.Button();
			this.borderColorView = new System.Windows.Forms.Panel();
			this.borderSizeValue = new System.Windows.Forms.NumericUpDown();
			this.borderColorLabel = new System.Windows.Forms.Label();
			this.borderSizeLabel = new System.Windows.Forms.Label();
			this.markerBox = new System.Windows.Forms.GroupBox();
			this.markerSizeUnitLabel = new System.Windows.Forms.Label();
			this.markerSizeValue = new System.Windows.Forms.NumericUpDown();
			this.markerSizeLabel = new System.Windows.Forms.Label();
			this.markerIntervalUnitLabel = new System.Windows.Forms.Label();
			this.markerColorButton = new System.Windows.Forms.Button();
			this.markerColorView = new System.Windows.Forms.Panel();
			this.markerIntervalValue = new System.Windows.Forms.NumericUpDown();
			this.markerColorLabel = new System.Windows.Forms.Label();
			this.markerEnabled = new System.Windows.Forms.CheckBox();
			this.markerIntervalLabel = new System.Windows.Forms.Label();
			this.numericBox = new System.Windows.Forms.GroupBox();
			this.numericFontView = new System.Windows.Forms.TextBox();
			this.numericFontButton = new System.Windows.Forms.Button();
			this.numericFontLabel = new System.Windows.Forms.Label();
			this.numericOffsetUnitLabel = new System.Windows.Forms.Label();
			this.numericOffsetValue = new System.Windows.Forms.NumericUpDown();
			this.numericOffsetLabel = new System.Windows.Forms.Label();
			this.numericIntervalUnitLabel = new System.Windows.Forms.Label();
			this.numericColorButton = new System.Windows.Forms.Button();
			this.numericColorView = new System.Windows.Forms.Panel();
			this.numericIntervalValue = new System.Windows.Forms.NumericUpDown();
			this.numericColorLabel = new System.Windows.Forms.Label();
			this.numericEnabled = new System.Windows.Forms.CheckBox();
			this.numericIntervalLabel = new System.Windows.Forms.Label();
			this.settingLabel = new System.Windows.Forms.Label();
			this.basicBox = new System.Windows.Forms.GroupBox();
			this.heightUnitLabel = new System.Windows.Forms.Label();
			this.heightValue = new System.Windows.Forms.NumericUpDown();
			this.widthUnitLabel = new System.Windows.Forms.Label();
			this.widthValue = new System.Windows.Forms.NumericUpDown();
			this.yLocationUnitLabel = new System.Windows.Forms.Label();
			this.yLocationValue = new System.Windows.Forms.NumericUpDown();
			this.xLocationUnitLabel = new System.Windows.Forms.Label();
			this.xLocationValue = new System.Windows.Forms.NumericUpDown();
			this.rulerOpacityDisplay = new System.Windows.Forms.Label();
			this.previewLabel = new System.Windows.Forms.Label();
			this.previewArea = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.rulerOpacityValue)).BeginInit();
			this.borderBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.borderSizeValue)).BeginInit();
			this.markerBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.markerSizeValue)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.markerIntervalValue)).BeginInit();
			this.numericBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericOffsetValue)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericIntervalValue)).BeginInit();
			this.basicBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.heightValue)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.widthValue)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.yLocationValue)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.xLocationValue)).BeginInit();
			this.SuspendLayout();
			// 
			// rulerColorLabel
			// 
			this.rulerColorLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rulerColorLabel.Location = new System.Drawing.Point(16, 24);
			this.rulerColorLabel.Name = "rulerColorLabel";
			this.rulerColorLabel.Size = new System.Drawing.Size(72, 16);
			this.rulerColorLabel.TabIndex = 0;
			this.rulerColorLabel.Text = "定規の色:";
			// 
			// rulerColorView
			// 
			this.rulerColorView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.rulerColorView.Location = new System.Drawing.Point(92, 20);
			this.rulerColorView.Name = "rulerColorView";
			this.rulerColorView.Size = new System.Drawing.Size(20, 20);
			this.rulerColorView.TabIndex = 1;
			// 
			// rulerColorButton
			// 
			this.rulerColorButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rulerColorButton.Location = new System.Drawing.Point(116, 20);
			this.rulerColorButton.Name = "rulerColorButton";
			this.rulerColorButton.Size = new System.Drawing.Size(64, 20);
			this.rulerColorButton.TabIndex = 2;
			this.rulerColorButton.Text = "選択(&R)...";
			this.rulerColorButton.Click += new System.EventHandler(this.rulerColorButton_Click);
			// 
			// rulerOpacityLabel
			// 
			this.rulerOpacityLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rulerOpacityLabel.Location = new System.Drawing.Point(196, 24);
			this.rulerOpacityLabel.Name = "rulerOpacityLabel";
			this.rulerOpacityLabel.Size = new System.Drawing.Size(72, 16);
			this.rulerOpacityLabel.TabIndex = 3;
			this.rulerOpacityLabel.Text = "不透明度(&A):";
			// 
			// rulerOpacityValue
			// 
			this.rulerOpacityValue.AutoSize = false;
			this.rulerOpacityValue.LargeChange = 10;
			this.rulerOpacityValue.Location = new System.Drawing.Point(268, 24);
			this.rulerOpacityValue.Maximum = 100;
			this.rulerOpacityValue.Name = "rulerOpacityValue";
			this.rulerOpacityValue.Size = new System.Drawing.Size(132, 16);
			this.rulerOpacityValue.TabIndex = 4;
			this.rulerOpacityValue.TickFrequency = 5;
			this.rulerOpacityValue.TickStyle = System.Windows.Forms.TickStyle.None;
			this.rulerOpacityValue.ValueChanged += new System.EventHandler(this.rulerOpacityValue_ValueChanged);
			// 
			// topMostEnabled
			// 
			this.topMostEnabled.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.topMostEnabled.Location = new System.Drawing.Point(16, 96);
			this.topMostEnabled.Name = "topMostEnabled";
			this.topMostEnabled.Size = new System.Drawing.Size(184, 20);
			this.topMostEnabled.TabIndex = 18;
			this.topMostEnabled.Text = "常に手前に表示(&T)";
			// 
			// okButton
			// 
			this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.okButton.Location = new System.Drawing.Point(296, 456);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 20);
			this.okButton.TabIndex = 9;
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cancelButton.Location = new System.Drawing.Point(376, 456);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 20);
			this.cancelButton.TabIndex = 10;
			this.cancelButton.Text = "キャンセル";
			// 
			// xLocationLabel
			// 
			this.xLocationLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.xLocationLabel.Location = new System.Drawing.Point(16, 48);
			this.xLocationLabel.Name = "xLocationLabel";
			this.xLocationLabel.Size = new System.Drawing.Size(72, 16);
			this.xLocationLabel.TabIndex = 6;
			this.xLocationLabel.Text = "横位置(&X):";
			// 
			// yLocationLabel
			// 
			this.yLocationLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.yLocationLabel.Location = new System.Drawing.Point(220, 48);
			this.yLocationLabel.Name = "yLocationLabel";
			this.yLocationLabel.Size = new System.Drawing.Size(72, 16);
			this.yLocationLabel.TabIndex = 9;
			this.yLocationLabel.Text = "縦位置(&Y):";
			// 
			// heightLabel
			// 
			this.heightLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.heightLabel.Location = new System.Drawing.Point(220, 72);
			this.heightLabel.Name = "heightLabel";
			this.heightLabel.Size = new System.Drawing.Size(72, 16);
			this.heightLabel.TabIndex = 15;
			this.heightLabel.Text = "高さ(&H):";
			// 
			// widthLabel
			// 
			this.widthLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.widthLabel.Location = new System.Drawing.Point(16, 72);
			this.widthLabel.Name = "widthLabel";
			this.widthLabel.Size = new System.Drawing.Size(72, 16);
			this.widthLabel.TabIndex = 12;
			this.widthLabel.Text = "幅(&W):";
			// 
			// positionList
			// 
			this.positionList.ItemHeight = 12;
			this.positionList.Items.AddRange(new object[] {
															  "上端",
															  "下端",
															  "左端",
															  "右端",
															  "左上→右下",
															  "右上→左下"});
			this.positionList.Location = new System.Drawing.Point(8, 24);
			this.positionList.Name = "positionList";
			this.positionList.Size = new System.Drawing.Size(120, 160);
			this.positionList.TabIndex = 1;
			this.positionList.SelectedIndexChanged += new System.EventHandler(this.positionList_SelectedIndexChanged);
			// 
			// positionLabel
			// 
			this.positionLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.positionLabel.Location = new System.Drawing.Point(8, 8);
			this.positionLabel.Name = "positionLabel";
			this.positionLabel.Size = new System.Drawing.Size(120, 16);
			this.positionLabel.TabIndex = 0;
			this.positionLabel.Text = "位置(&P):";
			// 
			// borderEnabled
			// 
			this.borderEnabled.BackColor = System.Drawing.SystemColors.Control;
			this.borderEnabled.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.borderEnabled.Location = new System.Drawing.Point(8, 0);
			this.borderEnabled.Name = "borderEnabled";
			this.borderEnabled.Size = new System.Drawing.Size(76, 16);
			this.borderEnabled.TabIndex = 0;
			this.borderEnabled.Text = "境界線(&B)";
			this.borderEnabled.CheckedChanged += new System.EventHandler(this.edgeSettingChanged);
			// 
			// borderBox
			// 
			this.borderBox.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.borderSizeUnitLabel,
																					this.borderColorButton,
																					this.borderColorView,
																					this.borderSizeValue,
																					this.borderColorLabel,
																					this.borderEnabled,
																					this.borderSizeLabel});
			this.borderBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.borderBox.Location = new System.Drawing.Point(132, 24);
			this.borderBox.Name = "borderBox";
			this.borderBox.Size = new System.Drawing.Size(320, 72);
			this.borderBox.TabIndex = 3;
			this.borderBox.TabStop = false;
			// 
			// borderSizeUnitLabel
			// 
			this.borderSizeUnitLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.borderSizeUnitLabel.Location = new System.Drawing.Point(156, 24);
			this.borderSizeUnitLabel.Name = "borderSizeUnitLabel";
			this.borderSizeUnitLabel.Size = new System.Drawing.Size(48, 16);
			this.borderSizeUnitLabel.TabIndex = 3;
			this.borderSizeUnitLabel.Text = "ピクセル";
			// 
			// borderColorButton
			// 
			this.borderColorButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.borderColorButton.Location = new System.Drawing.Point(116, 44);
			this.borderColorButton.Name = "borderColorButton";
			this.borderColorButton.Size = new System.Drawing.Size(64, 20);
			this.borderColorButton.TabIndex = 6;
			this.borderColorButton.Text = "選択(&C)...";
			this.borderColorButton.Click += new System.EventHandler(this.borderColorButton_Click);
			// 
			// borderColorView
			// 
			this.borderColorView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.borderColorView.Location = new System.Drawing.Point(92, 44);
			this.borderColorView.Name = "borderColorView";
			this.borderColorView.Size = new System.Drawing.Size(20, 20);
			this.borderColorView.TabIndex = 5;
			// 
			// borderSizeValue
			// 
			this.borderSizeValue.Location = new System.Drawing.Point(92, 20);
			this.borderSizeValue.Maximum = new System.Decimal(new int[] {
																			16,
																			0,
																			0,
																			0});
			this.borderSizeValue.Minimum = new System.Decimal(new int[] {
																			1,
																			0,
																			0,
																			0});
			this.borderSizeValue.Name = "borderSizeValue";
			this.borderSizeValue.Size = new System.Drawing.Size(60, 19);
			this.borderSizeValue.TabIndex = 2;
			this.borderSizeValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.borderSizeValue.Value = new System.Decimal(new int[] {
																		  1,
																		  0,
																		  0,
																		  0});
			this.borderSizeValue.Enter += new System.EventHandler(this.value_Enter);
			this.borderSizeValue.ValueChanged += new System.EventHandler(this.edgeSettingChanged);
			// 
			// borderColorLabel
			// 
			this.borderColorLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.borderColorLabel.Location = new System.Drawing.Point(16, 48);
			this.borderColorLabel.Name = "borderColorLabel";
			this.borderColorLabel.Size = new System.Drawing.Size(72, 16);
			this.borderColorLabel.TabIndex = 4;
			this.borderColorLabel.Text = "線の色:";
			// 
			// borderSizeLabel
			// 
			this.borderSizeLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.borderSizeLabel.Location = new System.Drawing.Point(16, 24);
			this.borderSizeLabel.Name = "borderSizeLabel";
			this.borderSizeLabel.Size = new System.Drawing.Size(72, 16);
			this.borderSizeLabel.TabIndex = 1;
			this.borderSizeLabel.Text = "線の太さ(&S):";
			// 
			// markerBox
			// 
			this.markerBox.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.markerSizeUnitLabel,
																					this.markerSizeValue,
																					this.markerSizeLabel,
																					this.markerIntervalUnitLabel,
																					this.markerColorButton,
																					this.markerColorView,
																					this.markerIntervalValue,
																					this.markerColorLabel,
																					this.markerEnabled,
																					this.markerIntervalLabel});
			this.markerBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.markerBox.Location = new System.Drawing.Point(132, 100);
			this.markerBox.Name = "markerBox";
			this.markerBox.Size = new System.Drawing.Size(320, 96);
			this.markerBox.TabIndex = 4;
			this.markerBox.TabStop = false;
			// 
			// markerSizeUnitLabel
			// 
			this.markerSizeUnitLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.markerSizeUnitLabel.Location = new System.Drawing.Point(156, 48);
			this.markerSizeUnitLabel.Name = "markerSizeUnitLabel";
			this.markerSizeUnitLabel.Size = new System.Drawing.Size(48, 16);
			this.markerSizeUnitLabel.TabIndex = 6;
			this.markerSizeUnitLabel.Text = "ピクセル";
			// 
			// markerSizeValue
			// 
			this.markerSizeValue.Location = new System.Drawing.Point(92, 44);
			this.markerSizeValue.Maximum = new System.Decimal(new int[] {
																			16,
																			0,
																			0,
																			0});
			this.markerSizeValue.Minimum = new System.Decimal(new int[] {
																			1,
																			0,
																			0,
																			0});
			this.markerSizeValue.Name = "markerSizeValue";
			this.markerSizeValue.Size = new System.Drawing.Size(60, 19);
			this.markerSizeValue.TabIndex = 5;
			this.markerSizeValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.markerSizeValue.Value = new System.Decimal(new int[] {
																		  1,
																		  0,
																		  0,
																		  0});
			this.markerSizeValue.Enter += new System.EventHandler(this.value_Enter);
			this.markerSizeValue.ValueChanged += new System.EventHandler(this.edgeSettingChanged);
			// 
			// markerSizeLabel
			// 
			this.markerSizeLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.markerSizeLabel.Location = new System.Drawing.Point(16, 48);
			this.markerSizeLabel.Name = "markerSizeLabel";
			this.markerSizeLabel.Size = new System.Drawing.Size(72, 16);
			this.markerSizeLabel.TabIndex = 4;
			this.markerSizeLabel.Text = "線の長さ(&Z):";
			// 
			// markerIntervalUnitLabel
			// 
			this.markerIntervalUnitLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.markerIntervalUnitLabel.Location = new System.Drawing.Point(156, 24);
			this.markerIntervalUnitLabel.Name = "markerIntervalUnitLabel";
			this.markerIntervalUnitLabel.Size = new System.Drawing.Size(48, 16);
			this.markerIntervalUnitLabel.TabIndex = 3;
			this.markerIntervalUnitLabel.Text = "ピクセル";
			// 
			// markerColorButton
			// 
			this.markerColorButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.markerColorButton.Location = new System.Drawing.Point(116, 68);
			this.markerColorButton.Name = "markerColorButton";
			this.markerColorButton.Size = new System.Drawing.Size(64, 20);
			this.markerColorButton.TabIndex = 9;
			this.markerColorButton.Text = "選択(&O)...";
			this.markerColorButton.Click += new System.EventHandler(this.markerColorButton_Click);
			// 
			// markerColorView
			// 
			this.markerColorView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.markerColorView.Location = new System.Drawing.Point(92, 68);
			this.markerColorView.Name = "markerColorView";
			this.markerColorView.Size = new System.Drawing.Size(20, 20);
			this.markerColorView.TabIndex = 8;
			// 
			// markerIntervalValue
			// 
			this.markerIntervalValue.Location = new System.Drawing.Point(92, 20);
			this.markerIntervalValue.Maximum = new System.Decimal(new int[] {
																				1000,
																				0,
																				0,
																				0});
			this.markerIntervalValue.Minimum = new System.Decimal(new int[] {
																				1,
																				0,
																				0,
																				0});
			this.markerIntervalValue.Name = "markerIntervalValue";
			this.markerIntervalValue.Size = new System.Drawing.Size(60, 19);
			this.markerIntervalValue.TabIndex = 2;
			this.markerIntervalValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.markerIntervalValue.Value = new System.Decimal(new int[] {
																			  1,
																			  0,
																			  0,
																			  0});
			this.markerIntervalValue.Enter += new System.EventHandler(this.value_Enter);
			this.markerIntervalValue.ValueChanged += new System.EventHandler(this.edgeSettingChanged);
			// 
			// markerColorLabel
			// 
			this.markerColorLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.markerColorLabel.Location = new System.Drawing.Point(16, 72);
			this.markerColorLabel.Name = "markerColorLabel";
			this.markerColorLabel.Size = new System.Drawing.Size(72, 16);
			this.markerColorLabel.TabIndex = 7;
			this.markerColorLabel.Text = "線の色:";
			// 
			// markerEnabled
			// 
			this.markerEnabled.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.markerEnabled.Location = new System.Drawing.Point(8, 0);
			this.markerEnabled.Name = "markerEnabled";
			this.markerEnabled.Size = new System.Drawing.Size(76, 16);
			this.markerEnabled.TabIndex = 0;
			this.markerEnabled.Text = "目盛り(&M)";
			this.markerEnabled.CheckedChanged += new System.EventHandler(this.edgeSettingChanged);
			// 
			// markerIntervalLabel
			// 
			this.markerIntervalLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.markerIntervalLabel.Location = new System.Drawing.Point(16, 24);
			this.markerIntervalLabel.Name = "markerIntervalLabel";
			this.markerIntervalLabel.Size = new System.Drawing.Size(72, 16);
			this.markerIntervalLabel.TabIndex = 1;
			this.markerIntervalLabel.Text = "間隔(&I):";
			// 
			// numericBox
			// 
			this.numericBox.Controls.AddRange(new System.Windows.Forms.Control[] {
																					 this.numericFontView,
																					 this.numericFontButton,
																					 this.numericFontLabel,
																					 this.numericOffsetUnitLabel,
																					 this.numericOffsetValue,
																					 this.numericOffsetLabel,
																					 this.numericIntervalUnitLabel,
																					 this.numericColorButton,
																					 this.numericColorView,
																					 this.numericIntervalValue,
																					 this.numericColorLabel,
																					 this.numericEnabled,
																					 this.numericIntervalLabel});
			this.numericBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.numericBox.Location = new System.Drawing.Point(132, 200);
			this.numericBox.Name = "numericBox";
			this.numericBox.Size = new System.Drawing.Size(320, 124);
			this.numericBox.TabIndex = 5;
			this.numericBox.TabStop = false;
			// 
			// numericFontView
			// 
			this.numericFontView.AutoSize = false;
			this.numericFontView.Location = new System.Drawing.Point(92, 68);
			this.numericFontView.Name = "numericFontView";
			this.numericFontView.ReadOnly = true;
			this.numericFontView.Size = new System.Drawing.Size(148, 19);
			this.numericFontView.TabIndex = 8;
			this.numericFontView.Text = "";
			// 
			// numericFontButton
			// 
			this.numericFontButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.numericFontButton.Location = new System.Drawing.Point(244, 68);
			this.numericFontButton.Name = "numericFontButton";
			this.numericFontButton.Size = new System.Drawing.Size(64, 20);
			this.numericFontButton.TabIndex = 9;
			this.numericFontButton.Text = "選択(&F)...";
			this.numericFontButton.Click += new System.EventHandler(this.numericFontButton_Click);
			// 
			// numericFontLabel
			// 
			this.numericFontLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.numericFontLabel.Location = new System.Drawing.Point(16, 72);
			this.numericFontLabel.Name = "numericFontLabel";
			this.numericFontLabel.Size = new System.Drawing.Size(72, 16);
			this.numericFontLabel.TabIndex = 7;
			this.numericFontLabel.Text = "フォント:";
			// 
			// numericOffsetUnitLabel
			// 
			this.numericOffsetUnitLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.numericOffsetUnitLabel.Location = new System.Drawing.Point(156, 48);
			this.numericOffsetUnitLabel.Name = "numericOffsetUnitLabel";
			this.numericOffsetUnitLabel.Size = new System.Drawing.Size(48, 16);
			this.numericOffsetUnitLabel.TabIndex = 6;
			this.numericOffsetUnitLabel.Text = "ピクセル";
			// 
			// numericOffsetValue
			// 
			this.numericOffsetValue.Location = new System.Drawing.Point(92, 44);
			this.numericOffsetValue.Minimum = new System.Decimal(new int[] {
																			   100,
																			   0,
																			   0,
																			   -2147483648});
			this.numericOffsetValue.Name = "numericOffsetValue";
			this.numericOffsetValue.Size = new System.Drawing.Size(60, 19);
			this.numericOffsetValue.TabIndex = 5;
			this.numericOffsetValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.numericOffsetValue.Value = new System.Decimal(new int[] {
																			 1,
																			 0,
																			 0,
																			 0});
			this.numericOffsetValue.Enter += new System.EventHandler(this.value_Enter);
			this.numericOffsetValue.ValueChanged += new System.EventHandler(this.edgeSettingChanged);
			// 
			// numericOffsetLabel
			// 
			this.numericOffsetLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.numericOffsetLabel.Location = new System.Drawing.Point(16, 48);
			this.numericOffsetLabel.Name = "numericOffsetLabel";
			this.numericOffsetLabel.Size = new System.Drawing.Size(72, 16);
			this.numericOffsetLabel.TabIndex = 4;
			this.numericOffsetLabel.Text = "位置補正(&E):";
			// 
			// numericIntervalUnitLabel
			// 
			this.numericIntervalUnitLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.numericIntervalUnitLabel.Location = new System.Drawing.Point(156, 24);
			this.numericIntervalUnitLabel.Name = "numericIntervalUnitLabel";
			this.numericIntervalUnitLabel.Size = new System.Drawing.Size(48, 16);
			this.numericIntervalUnitLabel.TabIndex = 3;
			this.numericIntervalUnitLabel.Text = "ピクセル";
			// 
			// numericColorButton
			// 
			this.numericColorButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.numericColorButton.Location = new System.Drawing.Point(116, 92);
			this.numericColorButton.Name = "numericColorButton";
			this.numericColorButton.Size = new System.Drawing.Size(64, 20);
			this.numericColorButton.TabIndex = 12;
			this.numericColorButton.Text = "選択(&L)...";
			this.numericColorButton.Click += new System.EventHandler(this.numericColorButton_Click);
			// 
			// numericColorView
			// 
			this.numericColorView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.numericColorView.Location = new System.Drawing.Point(92, 92);
			this.numericColorView.Name = "numericColorView";
			this.numericColorView.Size = new System.Drawing.Size(20, 20);
			this.numericColorView.TabIndex = 11;
			// 
			// numericIntervalValue
			// 
			this.numericIntervalValue.Location = new System.Drawing.Point(92, 20);
			this.numericIntervalValue.Maximum = new System.Decimal(new int[] {
																				 1000,
																				 0,
																				 0,
																				 0});
			this.numericIntervalValue.Minimum = new System.Decimal(new int[] {
																				 1,
																				 0,
																				 0,
																				 0});
			this.numericIntervalValue.Name = "numericIntervalValue";
			this.numericIntervalValue.Size = new System.Drawing.Size(60, 19);
			this.numericIntervalValue.TabIndex = 2;
			this.numericIntervalValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.numericIntervalValue.Value = new System.Decimal(new int[] {
																			   10,
																			   0,
																			   0,
																			   0});
			this.numericIntervalValue.Enter += new System.EventHandler(this.value_Enter);
			this.numericIntervalValue.ValueChanged += new System.EventHandler(this.edgeSettingChanged);
			// 
			// numericColorLabel
			// 
			this.numericColorLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.numericColorLabel.Location = new System.Drawing.Point(16, 96);
			this.numericColorLabel.Name = "numericColorLabel";
			this.numericColorLabel.Size = new System.Drawing.Size(72, 16);
			this.numericColorLabel.TabIndex = 10;
			this.numericColorLabel.Text = "文字の色:";
			// 
			// numericEnabled
			// 
			this.numericEnabled.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.numericEnabled.Location = new System.Drawing.Point(8, 0);
			this.numericEnabled.Name = "numericEnabled";
			this.numericEnabled.Size = new System.Drawing.Size(64, 16);
			this.numericEnabled.TabIndex = 0;
			this.numericEnabled.Text = "数字(&N)";
			this.numericEnabled.CheckedChanged += new System.EventHandler(this.edgeSettingChanged);
			// 
			// numericIntervalLabel
			// 
			this.numericIntervalLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.numericIntervalLabel.Location = new System.Drawing.Point(16, 24);
			this.numericIntervalLabel.Name = "numericIntervalLabel";
			this.numericIntervalLabel.Size = new System.Drawing.Size(72, 16);
			this.numericIntervalLabel.TabIndex = 1;
			this.numericIntervalLabel.Text = "間隔(&V):";
			// 
			// settingLabel
			// 
			this.settingLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.settingLabel.Location = new System.Drawing.Point(132, 8);
			this.settingLabel.Name = "settingLabel";
			this.settingLabel.Size = new System.Drawing.Size(120, 16);
			this.settingLabel.TabIndex = 2;
			this.settingLabel.Text = "設定:";
			// 
			// basicBox
			// 
			this.basicBox.Controls.AddRange(new System.Windows.Forms.Control[] {
																				   this.heightUnitLabel,
																				   this.heightValue,
																				   this.widthUnitLabel,
																				   this.widthValue,
																				   this.yLocationUnitLabel,
																				   this.yLocationValue,
																				   this.xLocationUnitLabel,
																				   this.xLocationValue,
																				   this.rulerOpacityDisplay,
																				   this.rulerColorLabel,
																				   this.rulerColorView,
																				   this.rulerColorButton,
																				   this.rulerOpacityLabel,
																				   this.rulerOpacityValue,
																				   this.xLocationLabel,
																				   this.yLocationLabel,
																				   this.widthLabel,
																				   this.heightLabel,
																				   this.topMostEnabled});
			this.basicBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.basicBox.Location = new System.Drawing.Point(8, 328);
			this.basicBox.Name = "basicBox";
			this.basicBox.Size = new System.Drawing.Size(444, 120);
			this.basicBox.TabIndex = 8;
			this.basicBox.TabStop = false;
			this.basicBox.Text = "基本設定";
			// 
			// heightUnitLabel
			// 
			this.heightUnitLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.heightUnitLabel.Location = new System.Drawing.Point(360, 72);
			this.heightUnitLabel.Name = "heightUnitLabel";
			this.heightUnitLabel.Size = new System.Drawing.Size(48, 16);
			this.heightUnitLabel.TabIndex = 17;
			this.heightUnitLabel.Text = "ピクセル";
			// 
			// heightValue
			// 
			this.heightValue.Location = new System.Drawing.Point(296, 68);
			this.heightValue.Maximum = new System.Decimal(new int[] {
																		30000,
																		0,
																		0,
																		0});
			this.heightValue.Minimum = new System.Decimal(new int[] {
																		30000,
																		0,
																		0,
																		-2147483648});
			this.heightValue.Name = "heightValue";
			this.heightValue.Size = new System.Drawing.Size(60, 19);
			this.heightValue.TabIndex = 16;
			this.heightValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.heightValue.Value = new System.Decimal(new int[] {
																	  10,
																	  0,
																	  0,
																	  0});
			this.heightValue.Enter += new System.EventHandler(this.value_Enter);
			// 
			// widthUnitLabel
			// 
			this.widthUnitLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.widthUnitLabel.Location = new System.Drawing.Point(156, 72);
			this.widthUnitLabel.Name = "widthUnitLabel";
			this.widthUnitLabel.Size = new System.Drawing.Size(48, 16);
			this.widthUnitLabel.TabIndex = 14;
			this.widthUnitLabel.Text = "ピクセル";
			// 
			// widthValue
			// 
			this.widthValue.Location = new System.Drawing.Point(92, 68);
			this.widthValue.Maximum = new System.Decimal(new int[] {
																	   30000,
																	   0,
																	   0,
																	   0});
			this.widthValue.Minimum = new System.Decimal(new int[] {
																	   30000,
																	   0,
																	   0,
																	   -2147483648});
			this.widthValue.Name = "widthValue";
			this.widthValue.Size = new System.Drawing.Size(60, 19);
			this.widthValue.TabIndex = 13;
			this.widthValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.widthValue.Value = new System.Decimal(new int[] {
																	 10,
																	 0,
																	 0,
																	 0});
			this.widthValue.Enter += new System.EventHandler(this.value_Enter);
			// 
			// yLocationUnitLabel
			// 
			this.yLocationUnitLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.yLocationUnitLabel.Location = new System.Drawing.Point(360, 48);
			this.yLocationUnitLabel.Name = "yLocationUnitLabel";
			this.yLocationUnitLabel.Size = new System.Drawing.Size(48, 16);
			this.yLocationUnitLabel.TabIndex = 11;
			this.yLocationUnitLabel.Text = "ピクセル";
			// 
			// yLocationValue
			// 
			this.yLocationValue.Location = new System.Drawing.Point(296, 44);
			this.yLocationValue.Maximum = new System.Decimal(new int[] {
																		   30000,
																		   0,
																		   0,
																		   0});
			this.yLocationValue.Minimum = new System.Decimal(new int[] {
																		   30000,
																		   0,
																		   0,
																		   -2147483648});
			this.yLocationValue.Name = "yLocationValue";
			this.yLocationValue.Size = new System.Drawing.Size(60, 19);
			this.yLocationValue.TabIndex = 10;
			this.yLocationValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.yLocationValue.Value = new System.Decimal(new int[] {
																		 10,
																		 0,
																		 0,
																		 0});
			this.yLocationValue.Enter += new System.EventHandler(this.value_Enter);
			// 
			// xLocationUnitLabel
			// 
			this.xLocationUnitLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.xLocationUnitLabel.Location = new System.Drawing.Point(156, 48);
			this.xLocationUnitLabel.Name = "xLocationUnitLabel";
			this.xLocationUnitLabel.Size = new System.Drawing.Size(48, 16);
			this.xLocationUnitLabel.TabIndex = 8;
			this.xLocationUnitLabel.Text = "ピクセル";
			// 
			// xLocationValue
			// 
			this.xLocationValue.Location = new System.Drawing.Point(92, 44);
			this.xLocationValue.Maximum = new System.Decimal(new int[] {
																		   30000,
																		   0,
																		   0,
																		   0});
			this.xLocationValue.Minimum = new System.Decimal(new int[] {
																		   30000,
																		   0,
																		   0,
																		   -2147483648});
			this.xLocationValue.Name = "xLocationValue";
			this.xLocationValue.Size = new System.Drawing.Size(60, 19);
			this.xLocationValue.TabIndex = 7;
			this.xLocationValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.xLocationValue.Value = new System.Decimal(new int[] {
																		 10,
																		 0,
																		 0,
																		 0});
			this.xLocationValue.Enter += new System.EventHandler(this.value_Enter);
			// 
			// rulerOpacityDisplay
			// 
			this.rulerOpacityDisplay.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rulerOpacityDisplay.Location = new System.Drawing.Point(404, 24);
			this.rulerOpacityDisplay.Name = "rulerOpacityDisplay";
			this.rulerOpacityDisplay.Size = new System.Drawing.Size(32, 16);
			this.rulerOpacityDisplay.TabIndex = 5;
			this.rulerOpacityDisplay.Text = "20%";
			// 
			// previewLabel
			// 
			this.previewLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.previewLabel.Location = new System.Drawing.Point(8, 196);
			this.previewLabel.Name = "previewLabel";
			this.previewLabel.Size = new System.Drawing.Size(120, 16);
			this.previewLabel.TabIndex = 6;
			this.previewLabel.Text = "プレビュー:";
			// 
			// previewArea
			// 
			this.previewArea.Location = new System.Drawing.Point(8, 212);
			this.previewArea.Name = "previewArea";
			this.previewArea.Size = new System.Drawing.Size(120, 108);
			this.previewArea.TabIndex = 7;
			this.previewArea.MouseDown += new System.Windows.Forms.MouseEventHandler(this.previewArea_MouseDown);
			this.previewArea.Paint += new System.Windows.Forms.PaintEventHandler(this.Option_Paint);
			// 
			// Option
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(458, 484);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.previewArea,
																		  this.previewLabel,
																		  this.basicBox,
																		  this.settingLabel,
																		  this.numericBox,
																		  this.markerBox,
																		  this.borderBox,
																		  this.positionLabel,
																		  this.positionList,
																		  this.cancelButton,
																		  this.okButton});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "Option";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "オプション";
			this.Load += new System.EventHandler(this.Option_Load);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.Option_Paint);
			((System.ComponentModel.ISupportInitialize)(this.rulerOpacityValue)).EndInit();
			this.borderBox.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.borderSizeValue)).EndInit();
			this.markerBox.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.markerSizeValue)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.markerIntervalValue)).EndInit();
			this.numericBox.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numericOffsetValue)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericIntervalValue)).EndInit();
			this.basicBox.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.heightValue)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.widthValue)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.yLocationValue)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.xLocationValue)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
		/// <summary>設定</summary>
		/// <remarks>入出力可</remarks>
		public Setting Setting
		{
			get {return this.setting;}
			set {this.setting = value;}
		}

		// ========================================================
		// イベント

		/// <summary>起動時の処理</summary>
		private void Option_Load(object sender, System.EventArgs e)
		{
			// 共通設定の設定
			topMostEnabled.Checked = setting.TopMost;
			// The location and size boxes accept -30000 to 30000, and NumericUpDown.Value throws
			// ArgumentOutOfRangeException for a stored value outside that range.
			xLocationValue.Value      = setting.Location.X;
			yLocationValue.Value      = setting.Location.Y;
			widthValue.Value      = setting.Size.Width;
			heightValue.Value     = setting.Size.Height;

			// 基本設定の設定
			rulerColorView.BackColor = setting.RulerColor.ToColor();
			// Opacity 0.0 to 1.0 becomes 0 to 100 on the track bar, rounded to the nearest percent, so
			// 0.357 shows as 36 and 0.29 stays 29.
			rulerOpacityValue.Value = (int)Math.Round(setting.Opacity * 100);
			// Called directly because ValueChanged does not fire when the rounded value equals the
			// track bar's current value. With an opacity of 0 the bar stays at 0 and the label
			// would keep its designer text of 20%.
			SetOpacityLabel();

			// 位置設定をリスト上で選択する
			// ListboxのSelectedItem値を設定すると、SelectedIndexChangedイベントが発生することを
			// 利用して、関連する設定値も同時に表示する。
			// ただ、それだと初期表示が一部おかしくなるため、 Option_Paint イベントで初期化をしている。
			positionList.SelectedIndex = 0;

			// 拡張設定の表示
			OpenEdgeSetting();
		}

		/// <summary>描画時の処理</summary>
		private void Option_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// The preview is redrawn on every paint of the form or of the preview panel because drawing
			// into the panel is not retained; this also fixes the first display after Option_Load
			// selects index 0.
			DrawPreview();
		}

		/// <summary>OKボタン押下時の処理</summary>
		private void okButton_Click(object sender, System.EventArgs e)
		{
			// 共通設定の取得
			setting.TopMost  = topMostEnabled.Checked;
			// Casting a decimal to int truncates, but the boxes hold whole numbers, so no value
			// changes.
			setting.Location = new System.Drawing.Point(
				(int)xLocationValue.Value,
				(int)yLocationValue.Value);
			setting.Size     = new System.Drawing.Size(
				(int)widthValue.Value,
				(int)heightValue.Value);

			// 追加設定の取得
			setting.RulerColor  = new RGBColor(rulerColorView.BackColor);
			// Maps the track bar back to 0.0 to 1.0, so 36 becomes 0.36. A loaded 0.357 therefore
			// comes back as 0.36.
			setting.Opacity     = (double)rulerOpacityValue.Value / 100;

			// Closes the modal dialog with OK after all values have been copied.
			this.DialogResult = DialogResult.OK;
		}

		/// <summary>位置設定リスト選択時の処理</summary>
		private void positionList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Fires from user selection, from Option_Load setting index 0 and from clicks in the
			// preview, so every route reloads the controls for the new position.
			OpenEdgeSetting();
		}

		/// <summary>設定変更時の処理</summary>
		private void edgeSettingChanged(object sender, System.EventArgs e)
		{
			// Shared by every per-position checkbox and number box. Changes made while
			// OpenEdgeSetting is loading are ignored through the opening flag.
			SaveEdgeSetting();
		}

		/// <summary>定規の色更新</summary>
		private void rulerColorButton_Click(object sender, System.EventArgs e)
		{
			// ShowColorDialog returns the old color on cancel, so cancelling leaves the view
			// unchanged.
			rulerColorView.BackColor = ShowColorDialog(rulerColorView.BackColor);
			// Written into setting at once rather than on OK, so the preview redrawn by
			// SaveEdgeSetting already shows the new ruler color.
			setting.RulerColor       = new RGBColor(rulerColorView.BackColor);
			SaveEdgeSetting();
		}
		/// <summary>境界線の色更新</summary>
		private void borderColorButton_Click(object sender, System.EventArgs e)
		{
			// The view panel's BackColor is where the chosen color is kept, because
			// SaveEdgeSetting reads the border color from it.
			borderColorView.BackColor = ShowColorDialog(borderColorView.BackColor);
			SaveEdgeSetting();
		}

		/// <summary>目盛りの色更新</summary>
		private void markerColorButton_Click(object sender, System.EventArgs e)
		{
			markerColorView.BackColor = ShowColorDialog(markerColorView.BackColor);
			SaveEdgeSetting();
		}
		/// <summary>数字の色更新</summary>
		private void numericColorButton_Click(object sender, System.EventArgs e)
		{
			numericColorView.BackColor = ShowColorDialog(numericColorView.BackColor);
			SaveEdgeSetting();
		}
		/// <summary>数字のフォント変更</summary>
		private void numericFontButton_Click(object sender, System.EventArgs e)
		{
			using(FontDialog dialog = new FontDialog())
			{
				dialog.Font = numericFontView.Font;
				dialog.ShowColor   = false;
				dialog.ShowEffects = false;
				dialog.ShowHelp    = false;

				if(dialog.ShowDialog(this) == DialogResult.OK)
				{
					numericFontView.Font = dialog.Font;
					// The text box shows the FontData string form that OpenEdgeSetting also uses,
					// while its Font holds the actual font that SaveEdgeSetting converts.
					numericFontView.Text = new FontData(dialog.Font).ToString();
					SaveEdgeSetting();
				}
			}
		}
		/// <summary>定規の不透明度を更新</summary>
		private void rulerOpacityValue_ValueChanged(object sender, System.EventArgs e)
		{
			// Updates only the label; opacity reaches setting when OK is clicked.
			SetOpacityLabel();
		}

		/// <summary>全選択</summary>
		private void value_Enter(object sender, System.EventArgs e)
		{
			NumericUpDown control = (NumericUpDown)sender;
			// Selects the whole text so typing replaces it. The length comes from the value's
			// string, so -100 selects 4 characters.
			control.Select(0, control.Value.ToString().Length);
		}

		/// <summary>プレビュールールの簡易領域検出</summary>
		private void previewArea_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Width in pixels of the edge strips in the preview. The top and bottom strips are
			// tested first, so corners count as top or bottom. On a 120x108 panel, (5,5) selects
			// top and (60,100) selects bottom, because 100 > 88.
			int offset = 20;

			if(e.Y < offset)
			{
				positionList.SelectedIndex = 0;
				return;
			}
			if(previewArea.Height - offset < e.Y)
			{
				positionList.SelectedIndex = 1;
				return;
			}
			if(e.X < offset)
			{
				positionList.SelectedIndex = 2;
				return;
			}
			if(previewArea.Width - offset < e.X)
			{
				positionList.SelectedIndex = 3;
				return;
			}
			// Inner clicks pick a diagonal by quadrant. On 120x108, (30,30) and (90,80) select
			// index 4, and (90,30) selects index 5. A point exactly on a centre line (x 60 or y
			// 54) matches neither, so the selection stays unchanged.
			if(e.X < previewArea.Width/2  && e.Y < previewArea.Height/2 ||
				previewArea.Width/2 < e.X && previewArea.Height/2 < e.Y)
			{
				positionList.SelectedIndex = 4;
				return;
			}
			if(e.X < previewArea.Width/2  && previewArea.Height/2 < e.Y ||
				previewArea.Width/2 < e.X && e.Y < previewArea.Height/2)
			{
				positionList.SelectedIndex = 5;
				return;
			}
		}

		// ========================================================
		// プライベートメソッド

		/// <summary>色選択ダイアログ表示</summary>
		private System.Drawing.Color ShowColorDialog(System.Drawing.Color sourceColor)
		{
			System.Drawing.Color result;
			using(ColorDialog dialog = new ColorDialog())
			{
				dialog.Color = sourceColor;
				dialog.FullOpen = true;

				if(dialog.ShowDialog(this) == DialogResult.OK)
				{
					result = dialog.Color;
				}
				else
				{
					// Cancel returns the input color, so callers can assign the result
					// unconditionally.
					result = sourceColor;
				}
			}
			return result;
		}

		/// <summary>不透明度ラベルを更新</summary>
		private void SetOpacityLabel()
		{
			rulerOpacityDisplay.Text = rulerOpacityValue.Value.ToString() + "%";
		}

		// ========================================================
		// 拡張設定操作

		/// <summary>
		/// 現在位置の設定値を返す。
		/// </summary>
		private EdgeSetting GetCurrentEdgeSetting(int index)
		{
			// Slot 0 is a fresh dummy, and callers pass SelectedIndex + 1, so "no selection" (-1)
			// maps to the dummy. The remaining order must match the order of positionList's items.
			// The array is rebuilt on each call, so it reflects the current properties of setting.
			EdgeSetting[] original = new EdgeSetting[]
			{
                new EdgeSetting(), // 先頭に入っているのは無視する
				setting.Top,
				setting.Bottom,
				setting.Left,
				setting.Right,
				setting.LeftTopToRightBottom,
				setting.RightTopToLeftBottom
			};
			// The list has six items, so the largest index passed is 6.
			return original[index];
		}

		/// <summary>
		/// 選択されている設定を表示用の画面を開き、必要な設定を行う
		/// </summary>
		private void OpenEdgeSetting()
		{
			opening = true;
			// With nothing selected, the group boxes are disabled and the dummy's values are
			// shown.
			bool enable = 0 <= positionList.SelectedIndex;
			EnableEdgeSetting(enable);

			EdgeSetting working = GetCurrentEdgeSetting(positionList.SelectedIndex + 1);

			// 境界線の設定
			borderEnabled.Checked       = working.Border.Enabled;
			// Border size is limited to 1 to 16; a stored value outside that range makes the Value
			// setter throw.
			borderSizeValue.Value       = working.Border.Size;
			this.borderColorView.BackColor = working.Border.Color.ToColor();

			// 目盛りの設定
			markerEnabled.Checked       = working.Marker.Enabled;
			// Marker interval is limited to 1 to 1000 and marker size to 1 to 16.
			markerIntervalValue.Value   = working.Marker.Interval;
			markerSizeValue.Value       = working.Marker.Size;
			this.markerColorView.BackColor = working.Marker.Color.ToColor();

			// 数値の設定
			numericEnabled.Checked       = working.Numeric.Enabled;
			numericIntervalValue.Value   = working.Numeric.Interval;
			// The offset box has a minimum of -100 and the NumericUpDown default maximum of 100.
			numericOffsetValue.Value     = working.Numeric.Offset;
			this.numericFontView.Text       = working.Numeric.Font.ToString();
			this.numericFontView.Font       = working.Numeric.Font.ToFont();
			this.numericColorView.BackColor = working.Numeric.Color.ToColor();

			opening = false;
		}

        /// <summary>
        /// 現在のダイアログの状態を設定に書き込む
        /// </summary>
        private void SaveEdgeSetting()
		{
            if (opening) return;

            // With no selection this resolves to the throwaway dummy, so the writes are discarded.
            EdgeSetting working = GetCurrentEdgeSetting(positionList.SelectedIndex + 1);

			// 境界線の設定
			working.Border.Enabled = borderEnabled.Checked;
			working.Border.Size    = (int)borderSizeValue.Value;
			working.Border.Color   = new RGBColor(borderColorView.BackColor);

			// 目盛りの設定
			working.Marker.Enabled    = markerEnabled.Checked;
			working.Marker.Interval   = (int)markerIntervalValue.Value;
			working.Marker.Size       = (int)markerSizeValue.Value;
			working.Marker.Color      = new RGBColor(markerColorView.BackColor);

			// 数値の設定
			working.Numeric.Enabled    = numericEnabled.Checked;
			working.Numeric.Interval   = (int)numericIntervalValue.Value;
			working.Numeric.Offset     = (int)numericOffsetValue.Value;
			// Rebuilt from the text box's Font, which numericFontButton_Click or OpenEdgeSetting
			// set last.
			working.Numeric.Font       = new FontData(numericFontView.Font);
			working.Numeric.Color      = new RGBColor(numericColorView.BackColor);

			// プレビューの再描画
			DrawPreview();
		}

		/// <summary>
		/// 位置別設定項目の編集可否を変更する
		/// </summary>
		private void EnableEdgeSetting(bool value)
		{
			// Disabling a group box also disables every control inside it.
			borderBox.Enabled  = value;
			markerBox.Enabled  = value;
			numericBox.Enabled = value;
		}

		/// <summary>プレビューの描画を行う</summary>
		private void DrawPreview()
		{
			// 定規の描画
			RulerDrawer renderer = new RulerDrawer(previewArea, this.Setting);
			// The renderer is given only the preview panel and this.Setting, so the preview shows
			// values already written into setting rather than the current control contents.
			renderer.Draw();
		}
	}
}
