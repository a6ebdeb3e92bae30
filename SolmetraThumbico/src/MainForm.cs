/*
 * A viewer form that asks ThumbnailUtils for a thumbnail or icon of a chosen file at the size in
 * the width and height boxes. It shows the result centred in a scrolling panel. The path can come
 * from the text box, the open dialog, a dropped file or the first command-line argument. All of
 * these lead to ReloadThumbnailOrIcon, which replaces and disposes the shown image and writes the
 * size it actually received back into the boxes. Menu items and key bindings resize, cycle
 * standard sizes, rotate or flip, apply grayscale, save, copy, and switch glass and naked modes.
 * latestFileOKPath and undoGrayscaleImage carry state between reloads.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Solmetra.Reuse.Env;
using Solmetra.Reuse.UI;
using Solmetra.Reuse.UI.WinForms;
using Solmetra.Thumbico.Properties;

namespace Solmetra.Thumbico
{
    public class MainForm : Form
    {
        /// <summary>
        /// Pixels added to or taken from both width and height by Make Bigger and Make Smaller.
        /// </summary>
        private const int resizeStep = 20;
        private IContainer components = null;
        private Panel topPanel;
        private TextBox fileTextBox;
        private Panel thumbPanel;
        private PictureBox thumbPictureBox;
        private NumericUpDown widthNumericUpDown;
        private NumericUpDown heightNumericUpDown;
        private Button reloadButton;
        private Button menuButton;
        private ContextMenuStrip contextMenuStrip;
        private ToolStripMenuItem quitToolStripMenuItem;
        private ToolStripMenuItem menuNakedMode;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem menuGlassMode;
        private ToolStripMenuItem menuBackColor;
        private ColorDialog colorDialog;
        private ToolStripMenuItem menuSaveImageAs;
        private ToolStripSeparator toolStripSeparator2;
        private SaveFileDialog thumbSaveFileDialog;
        private ToolStripMenuItem menuCopy;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem menuGrayscaleMode;
        private ToolStripMenuItem menuAbout;
        private Button selectFileButton;
        private ToolTip mainToolTips;
        private OpenFileDialog openFileDialog;
        private ToolStripMenuItem menuStandardSizes;
        private ToolStripMenuItem menuStandardSize16x16;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem menuStandardSize32x32;
        private ToolStripMenuItem menuStandardSize24x24;
        private ToolStripMenuItem menuStandardSize48x48;
        private ToolStripMenuItem menuStandardSize64x64;
        private ToolStripMenuItem menuStandardSize96x96;
        private ToolStripMenuItem menuStandardSize128x128;
        private ToolStripMenuItem menuStandardSize160x160;
        private ToolStripMenuItem menuStandardSize256x256;
        private ToolStripMenuItem menuStandardSize192x192;
        private ToolStripMenuItem menuMakeBigger;
        private ToolStripMenuItem menuMakeSmaller;
        private ToolStripMenuItem menuRotateFlip;
        private ToolStripMenuItem menuRotateLeft;
        private ToolStripMenuItem menuRotateRight;
        private ToolStripMenuItem menuHorizontalFlip;
        private ToolStripMenuItem menuVerticalFlip;
        private ToolStripMenuItem menuAboutInfo;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem menuAboutURL;
        private ToolStripMenuItem menuStandardSize72x72;
        private ToolStripMenuItem menuStandardSize36x36;
        private ToolStripMenuItem menuStandardSize512x512;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem menuStandardSizeNext;
        private ToolStripMenuItem menuStandardSizePrevious;
        private ToolStripMenuItem menuShare;
        /// <summary>
        /// Path of the last load that did not throw FileNotFoundException. It is put back into the
        /// text box after a failed load and decides whether grayscale mode resets.
        /// </summary>
        private string latestFileOKPath;
        /// <summary>
        /// Image shown just before grayscale was applied, put back when the grayscale item is
        /// unchecked.
        /// </summary>
        private Image undoGrayscaleImage;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components was passed to the context menu strip and tooltip constructors, so
            // disposing it disposes them.
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MainForm));
            topPanel = new Panel();
            selectFileButton = new Button();
            menuButton = new Button();
            reloadButton = new Button();
            heightNumericUpDown = new NumericUpDown();
            widthNumericUpDown = new NumericUpDown();
            fileTextBox = new TextBox();
            thumbPanel = new Panel();
            thumbPictureBox = new PictureBox();
            contextMenuStrip = new ContextMenuStrip(components);
            menuMakeBigger = new ToolStripMenuItem();
            menuMakeSmaller = new ToolStripMenuItem();
            menuStandardSizes = new ToolStripMenuItem();
            menuStandardSize16x16 = new ToolStripMenuItem();
            menuStandardSize24x24 = new ToolStripMenuItem();
            menuStandardSize32x32 = new ToolStripMenuItem();
            menuStandardSize36x36 = new ToolStripMenuItem();
            menuStandardSize48x48 = new ToolStripMenuItem();
            menuStandardSize64x64 = new ToolStripMenuItem();
            menuStandardSize72x72 = new ToolStripMenuItem();
            menuStandardSize96x96 = new ToolStripMenuItem();
            menuStandardSize128x128 = new ToolStripMenuItem();
            menuStandardSize160x160 = new ToolStripMenuItem();
            menuStandardSize192x192 = new ToolStripMenuItem();
            menuStandardSize256x256 = new ToolStripMenuItem();
            menuStandardSize512x512 = new ToolStripMenuItem();
            toolStripSeparator6 = new ToolStripSeparator();
            menuStandardSizeNext = new ToolStripMenuItem();
            menuStandardSizePrevious = new ToolStripMenuItem();
            toolStripSeparator4 = new ToolStripSeparator();
            menuSaveImageAs = new ToolStripMenuItem();
            menuCopy = new ToolStripMenuItem();
            toolStripSeparator3 = new ToolStripSeparator();
            menuRotateFlip = new ToolStripMenuItem();
            menuRotateLeft = new ToolStripMenuItem();
            menuRotateRight = new ToolStripMenuItem();
            menuHorizontalFlip = new ToolStripMenuItem();
            menuVerticalFlip = new ToolStripMenuItem();
            menuGrayscaleMode = new ToolStripMenuItem();
            toolStripSeparator2 = new ToolStripSeparator();
            menuBackColor = new ToolStripMenuItem();
            menuGlassMode = new ToolStripMenuItem();
            menuNakedMode = new ToolStripMenuItem();
            toolStripSeparator1 = new ToolStripSeparator();
            menuAbout = new ToolStripMenuItem();
            menuAboutInfo = new ToolStripMenuItem();
            toolStripSeparator5 = new ToolStripSeparator();
            menuAboutURL = new ToolStripMenuItem();
            menuShare = new ToolStripMenuItem();
            quitToolStripMenuItem = new ToolStripMenuItem();
            colorDialog = new ColorDialog();
            thumbSaveFileDialog = new SaveFileDialog();
            mainToolTips = new ToolTip(components);
            openFileDialog = new OpenFileDialog();
            topPanel.SuspendLayout();
            ((ISupportInitialize)(heightNumericUpDown)).BeginInit();
            ((ISupportInitialize)(widthNumericUpDown)).BeginInit();
            thumbPanel.SuspendLayout();
            ((ISupportInitialize)(thumbPictureBox)).BeginInit();
            contextMenuStrip.SuspendLayout();
            SuspendLayout();
            // 
            // topPanel
            // 
            topPanel.AutoSize = true;
            topPanel.Controls.Add(selectFileButton);
            topPanel.Controls.Add(menuButton);
            topPanel.Controls.Add(reloadButton);
            topPanel.Controls.Add(heightNumericUpDown);
            topPanel.Controls.Add(widthNumericUpDown);
            topPanel.Controls.Add(fileTextBox);
            topPanel.Dock = DockStyle.Top;
            topPanel.Location = new Point(0, 0);
            topPanel.Name = "topPanel";
            topPanel.Size = new Size(978, 44);
            topPanel.TabIndex = 0;
            // 
            // selectFileButton
            // 
            selectFileButton.AutoSize = true;
            selectFileButton.FlatAppearance.BorderSize = 0;
            selectFileButton.FlatStyle = FlatStyle.Flat;
            selectFileButton.Image = ((Image)(resources.GetObject("selectFileButton.Image")));
            selectFileButton.Location = new Point(3, 3);
            selectFileButton.Name = "selectFileButton";
            selectFileButton.Size = new Size(40, 38);
            selectFileButton.TabIndex = 5;
            mainToolTips.SetToolTip(selectFileButton, "Select File (F3)");
            selectFileButton.UseVisualStyleBackColor = true;
            selectFileButton.Click += SelectFileButtonClickEventHandler;
            // 
            // menuButton
            // 
            menuButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            menuButton.AutoSize = true;
            menuButton.FlatAppearance.BorderSize = 0;
            menuButton.FlatStyle = FlatStyle.Flat;
            menuButton.Image = Resources.ButtonMenu;
            menuButton.Location = new Point(935, 3);
            menuButton.Name = "menuButton";
            menuButton.Size = new Size(40, 38);
            menuButton.TabIndex = 4;
            mainToolTips.SetToolTip(menuButton, "Open Menu (Alt)");
            menuButton.UseVisualStyleBackColor = true;
            menuButton.Click += MenuButtonClickEventHandler;
            // 
            // reloadButton
            // 
            reloadButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            reloadButton.AutoSize = true;
            reloadButton.FlatAppearance.BorderSize = 0;
            reloadButton.FlatStyle = FlatStyle.Flat;
            reloadButton.Image = Resources.ButtonReload;
            reloadButton.Location = new Point(864, 3);
            reloadButton.Name = "reloadButton";
            reloadButton.Size = new Size(40, 38);
            reloadButton.TabIndex = 3;
            mainToolTips.SetToolTip(reloadButton, "Reload Thumbnail (F5)");
            reloadButton.UseVisualStyleBackColor = true;
            reloadButton.Click += ReloadButtonClickEventHandler;
            // 
            // heightNumericUpDown
            // 
            heightNumericUpDown.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            heightNumericUpDown.BackColor = Color.Black;
            heightNumericUpDown.BorderStyle = BorderStyle.FixedSingle;
            heightNumericUpDown.ForeColor = Color.White;
            heightNumericUpDown.Location = new Point(784, 6);
            heightNumericUpDown.Maximum = new decimal(new[] { 5000, 0, 0, 0 });
            heightNumericUpDown.Name = "heightNumericUpDown";
            heightNumericUpDown.Size = new Size(70, 26);
            heightNumericUpDown.TabIndex = 2;
            mainToolTips.SetToolTip(heightNumericUpDown, "Height");
            heightNumericUpDown.Value = new decimal(new[] { 600, 0, 0, 0 });
            heightNumericUpDown.KeyDown += FileTextBoxKeyDownEventHandler;
            // 
            // widthNumericUpDown
            // 
            widthNumericUpDown.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            widthNumericUpDown.BackColor = Color.Black;
            widthNumericUpDown.BorderStyle = BorderStyle.FixedSingle;
            widthNumericUpDown.ForeColor = Color.White;
            widthNumericUpDown.Location = new Point(708, 6);
            widthNumericUpDown.Maximum = new decimal(new[] { 5000, 0, 0, 0 });
            widthNumericUpDown.Name = "widthNumericUpDown";
            widthNumericUpDown.Size = new Size(70, 26);
            widthNumericUpDown.TabIndex = 1;
            mainToolTips.SetToolTip(widthNumericUpDown, "Width");
            widthNumericUpDown.Value = new decimal(new[] { 600, 0, 0, 0 });
            widthNumericUpDown.KeyDown += FileTextBoxKeyDownEventHandler;
            // 
            // fileTextBox
            // 
            fileTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            fileTextBox.AutoCompleteMode = AutoCompleteMode.Suggest;
            fileTextBox.AutoCompleteSource = AutoCompleteSource.FileSystem;
            fileTextBox.BackColor = Color.Black;
            fileTextBox.ForeColor = Color.White;
            fileTextBox.Location = new Point(58, 6);
            fileTextBox.Name = "fileTextBox";
            fileTextBox.Size = new Size(644, 26);
            fileTextBox.TabIndex = 0;
            fileTextBox.KeyDown += FileTextBoxKeyDownEventHandler;
            // 
            // thumbPanel
            // 
            thumbPanel.AutoScroll = true;
            thumbPanel.Controls.Add(thumbPictureBox);
            thumbPanel.Dock = DockStyle.Fill;
            thumbPanel.Location = new Point(0, 44);
            thumbPanel.Name = "thumbPanel";
            thumbPanel.Size = new Size(978, 801);
            thumbPanel.TabIndex = 1;
            // 
            // thumbPictureBox
            // 
            thumbPictureBox.Location = new Point(0, 0);
            thumbPictureBox.Name = "thumbPictureBox";
            thumbPictureBox.Size = new Size(600, 600);
            thumbPictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
            thumbPictureBox.TabIndex = 0;
            thumbPictureBox.TabStop = false;
            // 
            // contextMenuStrip
            // 
            contextMenuStrip.Items.AddRange(new ToolStripItem[] { menuMakeBigger, menuMakeSmaller, menuStandardSizes, toolStripSeparator4, menuSaveImageAs, menuCopy, toolStripSeparator3, menuRotateFlip, menuGrayscaleMode, toolStripSeparator2, menuBackColor, menuGlassMode, menuNakedMode, toolStripSeparator1, menuAbout, menuShare, quitToolStripMenuItem });
            contextMenuStrip.Name = "contextMenuStrip";
            contextMenuStrip.Size = new Size(296, 440);
            contextMenuStrip.Opening += ContextMenuStripOnOpening;
            // 
            // menuMakeBigger
            // 
            menuMakeBigger.Name = "menuMakeBigger";
            menuMakeBigger.ShortcutKeyDisplayString = "Ctrl++";
            menuMakeBigger.ShortcutKeys = ((Keys)((Keys.Oemplus | Keys.Control)));
            menuMakeBigger.Size = new Size(295, 30);
            menuMakeBigger.Text = "Make &Bigger";
            menuMakeBigger.Click += MenuMakeBiggerClickEventHandler;
            // 
            // menuMakeSmaller
            // 
            menuMakeSmaller.Name = "menuMakeSmaller";
            menuMakeSmaller.ShortcutKeyDisplayString = "Ctrl+-";
            menuMakeSmaller.ShortcutKeys = ((Keys)((Keys.OemMinus | Keys.Control)));
            menuMakeSmaller.Size = new Size(295, 30);
            menuMakeSmaller.Text = "Make S&maller";
            menuMakeSmaller.Click += MenuMakeSmallerClickEventHandler;
            // 
            // menuStandardSizes
            // 
            menuStandardSizes.DropDownItems.AddRange(new ToolStripItem[] { menuStandardSize16x16, menuStandardSize24x24, menuStandardSize32x32, menuStandardSize36x36, menuStandardSize48x48, menuStandardSize64x64, menuStandardSize72x72, menuStandardSize96x96, menuStandardSize128x128, menuStandardSize160x160, menuStandardSize192x192, menuStandardSize256x256, menuStandardSize512x512, toolStripSeparator6, menuStandardSizeNext, menuStandardSizePrevious });
            menuStandardSizes.Name = "menuStandardSizes";
            menuStandardSizes.Size = new Size(295, 30);
            menuStandardSizes.Text = "Standard Si&zes";
            menuStandardSizes.DropDownOpening += MenuStandardSizesDropDownOpeningEventHandler;
            // 
            // menuStandardSize16x16
            // 
            menuStandardSize16x16.Name = "menuStandardSize16x16";
            menuStandardSize16x16.Size = new Size(208, 30);
            menuStandardSize16x16.Text = "16x16";
            menuStandardSize16x16.Click += MenusStandardSizesClickEventHandler;
            // 
            // menuStandardSize24x24
            // 
            menuStandardSize24x24.Name = "menuStandardSize24x24";
            menuStandardSize24x24.Size = new Size(208, 30);
            menuStandardSize24x24.Text = "24x24";
            menuStandardSize24x24.Click += MenusStandardSizesClickEventHandler;
            // 
            // menuStandardSize32x32
            // 
            menuStandardSize32x32.Name = "menuStandardSize32x32";
            menuStandardSize32x32.Size = new Size(208, 30);
            menuStandardSize32x32.Text = "32x32";
            menuStandardSize32x32.Click += MenusStandardSizesClickEventHandler;
            // 
            // menuStandardSize36x36
            // 
            menuStandardSize36x36.Name = "menuStandardSize36x36";
            menuStandardSize36x36.Size = new Size(208, 30);
            menuStandardSize36x36.Text = "36x36";
            menuStandardSize36x36.Click += MenusStandardSizesClickEventHandler;
            // 
            // menuStandardSize48x48
            // 
            menuStandardSize48x48.Name = "menuStandardSize48x48";
            menuStandardSize48x48.Size = new Size(208, 30);
            menuStandardSize48x48.Text = "48x48";
            menuStandardSize48x48.Click += MenusStandardSizesClickEventHandler;
            // 
            // menuStandardSize64x64
            // 
            menuStandardSize64x64.Name = "menuStandardSize64x64";
            menuStandardSize64x64.Size = new Size(208, 30);
            menuStandardSize64x64.Text = "64x64";
            menuStandardSize64x64.Click += MenusStandardSizesClickEventHandler;
            // 
            // menuStandardSize72x72
            // 
            menuStandardSize72x72.Name = "menuStandardSize72x72";
            menuStandardSize72x72.Size = new Size(208, 30);
            menuStandardSize72x72.Text = "72x72";
            menuStandardSize72x72.Click += MenusStandardSizesClickEventHandler;
            // 
            // menuStandardSize96x96
            // 
            menuStandardSize96x96.Name = "menuStandardSize96x96";
            menuStandardSize96x96.Size = new Size(208, 30);
            menuStandardSize96x96.Text = "96x96";
            menuStandardSize96x96.Click += MenusStandardSizesClickEventHandler;
            // 
            // menuStandardSize128x128
            // 
            menuStandardSize128x128.Name = "menuStandardSize128x128";
            menuStandardSize128x128.Size = new Size(208, 30);
            menuStandardSize128x128.Text = "128x128";
            menuStandardSize128x128.Click += MenusStandardSizesClickEventHandler;
            // 
            // menuStandardSize160x160
            // 
            menuStandardSize160x160.Name = "menuStandardSize160x160";
            menuStandardSize160x160.Size = new Size(208, 30);
            menuStandardSize160x160.Text = "160x160";
            menuStandardSize160x160.Click += MenusStandardSizesClickEventHandler;
            // 
            // menuStandardSize192x192
            // 
            menuStandardSize192x192.Name = "menuStandardSize192x192";
            menuStandardSize192x192.Size = new Size(208, 30);
            menuStandardSize192x192.Text = "192x192";
            menuStandardSize192x192.Click += MenusStandardSizesClickEventHandler;
            // 
            // menuStandardSize256x256
            // 
            menuStandardSize256x256.Name = "menuStandardSize256x256";
            menuStandardSize256x256.ShortcutKeyDisplayString = "";
            menuStandardSize256x256.Size = new Size(208, 30);
            menuStandardSize256x256.Text = "256x256";
            menuStandardSize256x256.Click += MenusStandardSizesClickEventHandler;
            // 
            // menuStandardSize512x512
            // 
            menuStandardSize512x512.Name = "menuStandardSize512x512";
            menuStandardSize512x512.ShortcutKeyDisplayString = "Alt+0";
            menuStandardSize512x512.Size = new Size(208, 30);
            menuStandardSize512x512.Text = "512x512";
            menuStandardSize512x512.Click += MenusStandardSizesClickEventHandler;
            // 
            // toolStripSeparator6
            // 
            toolStripSeparator6.Name = "toolStripSeparator6";
            toolStripSeparator6.Size = new Size(205, 6);
            // 
            // menuStandardSizeNext
            // 
            menuStandardSizeNext.Name = "menuStandardSizeNext";
            menuStandardSizeNext.ShortcutKeyDisplayString = "Alt++";
            menuStandardSizeNext.Size = new Size(208, 30);
            menuStandardSizeNext.Text = "&Next";
            menuStandardSizeNext.Click += MenuStandardSizeNextClickEventHandler;
            // 
            // menuStandardSizePrevious
            // 
            menuStandardSizePrevious.Name = "menuStandardSizePrevious";
            menuStandardSizePrevious.ShortcutKeyDisplayString = "Alt+-";
            menuStandardSizePrevious.Size = new Size(208, 30);
            menuStandardSizePrevious.Text = "&Previous";
            menuStandardSizePrevious.Click += MenuStandardSizePreviousClickEventHandler;
            // 
            // toolStripSeparator4
            // 
            toolStripSeparator4.Name = "toolStripSeparator4";
            toolStripSeparator4.Size = new Size(292, 6);
            // 
            // menuSaveImageAs
            // 
            menuSaveImageAs.Name = "menuSaveImageAs";
            menuSaveImageAs.ShortcutKeys = ((Keys)((Keys.S | Keys.Control)));
            menuSaveImageAs.Size = new Size(295, 30);
            menuSaveImageAs.Text = "&Save Image As...";
            menuSaveImageAs.Click += MenuSaveImageAsClickEventHandler;
            // 
            // menuCopy
            // 
            menuCopy.Name = "menuCopy";
            menuCopy.ShortcutKeys = ((Keys)(((Keys.C | Keys.Shift)
                        | Keys.Control)));
            menuCopy.Size = new Size(295, 30);
            menuCopy.Text = "&Copy";
            menuCopy.Click += MenuCopyClickEventHandler;
            // 
            // toolStripSeparator3
            // 
            toolStripSeparator3.Name = "toolStripSeparator3";
            toolStripSeparator3.Size = new Size(292, 6);
            // 
            // menuRotateFlip
            // 
            menuRotateFlip.DropDownItems.AddRange(new ToolStripItem[] { menuRotateLeft, menuRotateRight, menuHorizontalFlip, menuVerticalFlip });
            menuRotateFlip.Name = "menuRotateFlip";
            menuRotateFlip.Size = new Size(295, 30);
            menuRotateFlip.Text = "&Rotate/Flip";
            // 
            // menuRotateLeft
            // 
            menuRotateLeft.Name = "menuRotateLeft";
            menuRotateLeft.ShortcutKeyDisplayString = "Alt+L";
            menuRotateLeft.Size = new Size(258, 30);
            menuRotateLeft.Text = "Rotate &Left";
            menuRotateLeft.Click += MenusRotateFlipClickEventHandler;
            // 
            // menuRotateRight
            // 
            menuRotateRight.Name = "menuRotateRight";
            menuRotateRight.ShortcutKeyDisplayString = "Alt+R";
            menuRotateRight.Size = new Size(258, 30);
            menuRotateRight.Text = "Rotate &Right";
            menuRotateRight.Click += MenusRotateFlipClickEventHandler;
            // 
            // menuHorizontalFlip
            // 
            menuHorizontalFlip.Name = "menuHorizontalFlip";
            menuHorizontalFlip.ShortcutKeyDisplayString = "Alt+H";
            menuHorizontalFlip.Size = new Size(258, 30);
            menuHorizontalFlip.Text = "&Horizontal Flip";
            menuHorizontalFlip.Click += MenusRotateFlipClickEventHandler;
            // 
            // menuVerticalFlip
            // 
            menuVerticalFlip.Name = "menuVerticalFlip";
            menuVerticalFlip.ShortcutKeyDisplayString = "Alt+V";
            menuVerticalFlip.Size = new Size(258, 30);
            menuVerticalFlip.Text = "&Vertical Flip";
            menuVerticalFlip.Click += MenusRotateFlipClickEventHandler;
            // 
            // menuGrayscaleMode
            // 
            menuGrayscaleMode.CheckOnClick = true;
            menuGrayscaleMode.Name = "menuGrayscaleMode";
            menuGrayscaleMode.ShortcutKeys = ((Keys)((Keys.Y | Keys.Alt)));
            menuGrayscaleMode.Size = new Size(295, 30);
            menuGrayscaleMode.Text = "Gra&yscale Mode";
            menuGrayscaleMode.Click += MenuGrayscaleModeClickEventHandler;
            // 
            // toolStripSeparator2
            // 
            toolStripSeparator2.Name = "toolStripSeparator2";
            toolStripSeparator2.Size = new Size(292, 6);
            // 
            // menuBackColor
            // 
            menuBackColor.Name = "menuBackColor";
            menuBackColor.Size = new Size(295, 30);
            menuBackColor.Text = "Bac&kground Color...";
            menuBackColor.Click += MenuBackColorClickEventHandler;
            // 
            // menuGlassMode
            // 
            menuGlassMode.CheckOnClick = true;
            menuGlassMode.Name = "menuGlassMode";
            menuGlassMode.ShortcutKeys = ((Keys)((Keys.G | Keys.Control)));
            menuGlassMode.Size = new Size(295, 30);
            menuGlassMode.Text = "&Glass Mode";
            menuGlassMode.CheckedChanged += MenuGlassModeCheckedChangedEventHandler;
            // 
            // menuNakedMode
            // 
            menuNakedMode.CheckOnClick = true;
            menuNakedMode.Name = "menuNakedMode";
            menuNakedMode.ShortcutKeys = ((Keys)((Keys.N | Keys.Control)));
            menuNakedMode.Size = new Size(295, 30);
            menuNakedMode.Text = "&Naked Mode";
            menuNakedMode.CheckedChanged += MenuNakedModeCheckedChangedEventHandler;
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new Size(292, 6);
            // 
            // menuAbout
            // 
            menuAbout.DropDownItems.AddRange(new ToolStripItem[] { menuAboutInfo, toolStripSeparator5, menuAboutURL });
            menuAbout.Name = "menuAbout";
            menuAbout.Size = new Size(295, 30);
            menuAbout.Text = "&About";
            // 
            // menuAboutInfo
            // 
            menuAboutInfo.ImageScaling = ToolStripItemImageScaling.None;
            menuAboutInfo.Name = "menuAboutInfo";
            menuAboutInfo.Size = new Size(229, 30);
            menuAboutInfo.Text = "About";
            // 
            // toolStripSeparator5
            // 
            toolStripSeparator5.Name = "toolStripSeparator5";
            toolStripSeparator5.Size = new Size(226, 6);
            // 
            // menuAboutURL
            // 
            menuAboutURL.Name = "menuAboutURL";
            menuAboutURL.Size = new Size(229, 30);
            menuAboutURL.Text = "More Information:";
            menuAboutURL.Click += MenuAboutURLClickEventHandler;
            // 
            // menuShare
            // 
            menuShare.Name = "menuShare";
            menuShare.Size = new Size(295, 30);
            menuShare.Text = "&Like, Share or Recommend";
            menuShare.Click += MenuShareClickEventHandler;
            // 
            // quitToolStripMenuItem
            // 
            quitToolStripMenuItem.Name = "quitToolStripMenuItem";
            quitToolStripMenuItem.ShortcutKeys = ((Keys)((Keys.Q | Keys.Control)));
            quitToolStripMenuItem.Size = new Size(295, 30);
            quitToolStripMenuItem.Text = "&Quit";
            quitToolStripMenuItem.Click += QuitToolStripMenuItemClickEventHandler;
            // 
            // thumbSaveFileDialog
            // 
            thumbSaveFileDialog.Filter = "Bitmap (*.bmp)|*.bmp|GIF (*.gif)|*.gif|JPEG (*.jpg)|*.jpg|PNG (*.png)|*.png";
            thumbSaveFileDialog.Title = "Save Thumbnail As";
            // 
            // openFileDialog
            // 
            openFileDialog.Filter = "All files|*.*";
            openFileDialog.Title = "Select File";
            // 
            // MainForm
            // 
            AllowDrop = true;
            AutoScaleDimensions = new SizeF(9F, 20F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.Black;
            ClientSize = new Size(978, 845);
            ContextMenuStrip = contextMenuStrip;
            Controls.Add(thumbPanel);
            Controls.Add(topPanel);
            DoubleBuffered = true;
            KeyPreview = true;
            Name = "MainForm";
            Load += MainFormLoadEventHandler;
            DragDrop += MainFormDragDropEventHandler;
            DragEnter += MainFormDragEnterEventHandler;
            KeyDown += MainFormKeyDownEventHandler;
            Resize += MainFormOnResize;
            topPanel.ResumeLayout(false);
            topPanel.PerformLayout();
            ((ISupportInitialize)(heightNumericUpDown)).EndInit();
            ((ISupportInitialize)(widthNumericUpDown)).EndInit();
            thumbPanel.ResumeLayout(false);
            thumbPanel.PerformLayout();
            ((ISupportInitialize)(thumbPictureBox)).EndInit();
            contextMenuStrip.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        public MainForm()
        {
            // Set before InitializeComponent so the controls it creates inherit the system
            // message-box font, and font-based autoscaling measures against it.
            Font = SystemFonts.MessageBoxFont;
            InitializeComponent();
            // Mono registers a menu item's shortcut keys only when the item is added with them
            // already set, and InitializeComponent sets them after adding: add the items again.
            var items = new ToolStripItem[contextMenuStrip.Items.Count];
            contextMenuStrip.Items.CopyTo(items, 0);
            contextMenuStrip.Items.Clear();
            contextMenuStrip.Items.AddRange(items);
            Text = Application.ProductName;
        }

        private void MainFormLoadEventHandler(object sender, EventArgs e)
        {
            string[] args = Environment.GetCommandLineArgs();
            // Four or more entries (the executable plus three arguments) select a headless export:
            // the form closes before any of the UI set-up below.
            if (args.Length >= 4)
            {
                ThumbnailUtils.AutoExportThumbnail(args);
                Close();
                return;
            }

            // Each Tag is the RotateFlipType that MenusRotateFlipClickEventHandler applies.
            // Rotate180FlipX gives the same result as RotateNoneFlipY, a vertical flip.
            menuRotateLeft.Tag = RotateFlipType.Rotate270FlipNone;
            menuRotateRight.Tag = RotateFlipType.Rotate90FlipNone;
            menuVerticalFlip.Tag = RotateFlipType.Rotate180FlipX;
            menuHorizontalFlip.Tag = RotateFlipType.RotateNoneFlipX;
            object[] copyrightAttributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
            string copyright = copyrightAttributes.Length == 0 ? string.Empty : ((AssemblyCopyrightAttribute)copyrightAttributes[0]).Copyright;
            menuAboutInfo.Text = string.Format("{0}\r\n{1}\r\nVersion {2}", Text, copyright, Application.ProductVersion);
            menuAboutURL.Text += Environment.NewLine + Resources.AppURL;
            try
            {
                // If the icon cannot be extracted, the form keeps its default icon and the About
                // item has no picture.
                Icon = Icon.ExtractAssociatedIcon(Application.ExecutablePath);
                menuAboutInfo.Image = Icon.ToBitmap();
            }
            catch
            {
                // ignored
            }
            // ToolStripManager.Renderer applies to every tool strip in the application, not just
            // this form's menu.
            ToolStripManager.Renderer = new CustomMenuToolStripProfessionalRenderer(
                Color.Black,
                Color.FromArgb(100, 188, 66),
                Color.Wheat);

            // Glass starts as a strip only behind the top panel.
            extendGlass(false);

            if (args.Length > 1)
            {
                fileTextBox.Text = args[1];
            }

            try
            {
                // ReloadThumbnailOrIcon handles FileNotFoundException itself; a COMException only
                // leaves the picture empty and the form still opens.
                ReloadThumbnailOrIcon();
            }
            catch (COMException)
            {
                // ignored
            }
            try
            {
                // Fits the window to the first image and centres it vertically on the primary
                // screen. For example, a 44-pixel panel, a 600-pixel image and a 23-pixel caption
                // give 44 + 600 + 46 = 690. Then the three inputs are centred vertically in the
                // top panel.
                Height = topPanel.Height + thumbPictureBox.Height + SystemInformation.CaptionHeight*2;
                Top = (Screen.PrimaryScreen.WorkingArea.Height - Height)/2;
                fileTextBox.Top = widthNumericUpDown.Top = heightNumericUpDown.Top = (topPanel.Height - fileTextBox.Height)/2;
            }
            catch (COMException)
            {
                // ignored
            }
        }

        /// <summary>
        /// True turns the whole window into glass. False extends glass down only by the top panel's
        /// height, or by zero when naked mode has hidden the panel.
        /// </summary>
        private void extendGlass(bool sheetOfGlass)
        {
            if (sheetOfGlass)
            {
                DWMGlass.SheetOfGlass(Handle);
            }
            else
            {
                DWMGlass.ExtendIntoClientArea(Handle, 0, topPanel.Visible ? topPanel.Height : 0, 0, 0);
            }
        }

        private void ReloadThumbnailOrIcon()
        {
            // Kept so it can be disposed once the new image is in place. On a failed load it stays
            // shown.
            Image old = thumbPictureBox.Image;
            try
            {
                thumbPictureBox.Image = ThumbnailUtils.GetThumbnail(fileTextBox.Text, (int) widthNumericUpDown.Value, (int) heightNumericUpDown.Value);
            }
            catch (FileNotFoundException fnf)
            {
                MessageBox.Show(fnf.Message, @"Error loading thumbnail or icon", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // The bad path is replaced by the last good one, so the text box always names the
                // file on screen.
                fileTextBox.Text = latestFileOKPath;
                return;
            }
            // A different file turns grayscale off and opens in colour. Reloading the same file
            // keeps the mode, and the check below applies it again to the fresh image.
            if (latestFileOKPath != fileTextBox.Text)
            {
                menuGrayscaleMode.Checked = false;
            }
            latestFileOKPath = fileTextBox.Text;
            try
            {
                // The boxes take the size actually returned, which can differ from the one
                // requested, so later resize steps start from the real size.
                widthNumericUpDown.Value = thumbPictureBox.Image.Width;
                heightNumericUpDown.Value = thumbPictureBox.Image.Height;
                UpdateImagePosition();
            }
            finally
            {
                // Make the assumption that this procedure knows the old image
                // is kept around only for memory reasons. If this code is ever
                // used in an async control context we need to make sure we don't
                // dispose the image we are using.
                if (old != null)
                {
                    old.Dispose();
                    GC.Collect();
                }
            }
            if (menuGrayscaleMode.Checked)
            {
                // Runs after the old image was disposed, so undoGrayscaleImage now holds the
                // freshly loaded colour image.
                DoGrayscale();
            }
        }

        /// <summary>
        /// Centres the picture in the panel when it is smaller, and pins it to the top-left when
        /// larger. For example, a 978-pixel-wide panel and a 600-pixel image give Left = 189; a
        /// 1200-pixel image gives 0.
        /// </summary>
        private void UpdateImagePosition()
        {
            if (thumbPictureBox.Image != null)
            {
                // The panel is hidden while scroll and location change, so none of the in-between
                // states are painted.
                thumbPanel.Visible = false;
                try
                {
                    Point autoScrollPosition = thumbPanel.AutoScrollPosition;
                    // Scrolling to the origin first lets Left and Top be set in unscrolled
                    // coordinates.
                    thumbPanel.AutoScrollPosition = new Point(0, 0);
                    thumbPictureBox.Left = Math.Max((thumbPanel.ClientSize.Width - thumbPictureBox.Image.Width)/2, 0);
                    thumbPictureBox.Top = Math.Max((thumbPanel.ClientSize.Height - thumbPictureBox.Image.Height)/2, 0);
                    // The AutoScrollPosition getter returns negative offsets while the setter
                    // expects positive ones, so the saved offset is negated back before being
                    // restored.
                    autoScrollPosition.X = Math.Abs(autoScrollPosition.X);
                    autoScrollPosition.Y = Math.Abs(autoScrollPosition.Y);
                    thumbPanel.AutoScrollPosition = autoScrollPosition;
                }
                finally
                {
                    thumbPanel.Visible = true;
                }
            }
        }

        private void SetFileForThumbnail(string pathName)
        {
            fileTextBox.Text = pathName;
            ReloadThumbnailOrIcon();
        }

        private void CycleStandardSizes(bool forward)
        {
            // Entries 0 through the 512x512 item are the sizes, in ascending order. The larger of
            // width and height is compared against them. On an exact match this steps to the
            // neighbour; between two entries it takes the larger going forward and the smaller
            // going back. For example, 100x60 goes forward to 128x128 and back to 96x96. Above
            // 512x512 it goes forward to 16x16 and back to 512x512.
            var start = menuStandardSizes.DropDownItems.IndexOf(menuStandardSize512x512);
            // Used when no entry is at least as large, i.e. above 512: forward goes to 16x16 and
            // back goes to 512x512.
            var next = (forward) ? 0 : start;
            for (var i = 0; i <= start; i++)
            {
                var menu = menuStandardSizes.DropDownItems[i] as ToolStripMenuItem;
                // Only menu items are parsed. The loop stops at the 512x512 index, so the
                // separator and the Next and Previous items are never reached.
                if (menu != null)
                {
                    var parts = menu.Text.Split('x');
                    int val;
                    int compare = Math.Max((int) widthNumericUpDown.Value, (int) heightNumericUpDown.Value);
                    // Only the number before the x is read, since every entry is square.
                    if ((parts.Length > 0) && int.TryParse(parts[0], out val))
                    {
                        if (val == compare)
                        {
                            next = (forward) ? i + 1 : i - 1;
                            break;
                        }
                        if (val > compare)
                        {
                            next = (forward) ? i : i - 1;
                            break;
                        }
                    }
                }
            }
            // Stepping past either end wraps. An exact 512x512 goes forward to start + 1, which
            // becomes 16x16. An exact 16x16 goes back to -1, which becomes 512x512.
            if (forward && (next > start))
            {
                next = 0;
            }
            if (!forward && (next < 0))
            {
                next = start;
            }
            if ((next >= 0) && (next <= start))
            {
                // The click runs MenusStandardSizesClickEventHandler, which sets both boxes and
                // reloads.
                menuStandardSizes.DropDownItems[next].PerformClick();
            }
        }

        private void SelectFileButtonClickEventHandler(object sender, EventArgs e)
        {
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                SetFileForThumbnail(openFileDialog.FileName);
            }
        }

        /// <summary>
        /// Shared by the path box and both size boxes, so Enter in any of them reloads. Suppressing
        /// the key keeps Enter from reaching the control.
        /// </summary>
        private void FileTextBoxKeyDownEventHandler(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                ReloadThumbnailOrIcon();
                e.SuppressKeyPress = e.Handled = true;
            }
        }

        private void ReloadButtonClickEventHandler(object sender, EventArgs e)
        {
            ReloadThumbnailOrIcon();
        }

        private void MenuButtonClickEventHandler(object sender, EventArgs e)
        {
            // Drops the menu so its right edge lines up with the panel's top-right corner. This
            // uses the strip's width from its last layout.
            contextMenuStrip.Show(thumbPanel.PointToScreen(new Point(thumbPanel.Width - contextMenuStrip.Width, 0)));
        }

        private void ContextMenuStripOnOpening(object sender, CancelEventArgs e)
        {
            // Everything that needs an image is disabled while none is shown. Background colour,
            // glass, naked, About, share and quit stay available.
            menuMakeBigger.Enabled =
                menuMakeSmaller.Enabled =
                menuStandardSizes.Enabled =
                menuSaveImageAs.Enabled =
                menuCopy.Enabled =
                menuRotateFlip.Enabled =
                menuGrayscaleMode.Enabled = (thumbPictureBox.Image != null);
        }

        private void MenuMakeBiggerClickEventHandler(object sender, EventArgs e)
        {
            // For example, 600x600 requests 620x620; the boxes then show whatever size came back.
            widthNumericUpDown.Value += resizeStep;
            heightNumericUpDown.Value += resizeStep;
            ReloadThumbnailOrIcon();
        }

        private void MenuMakeSmallerClickEventHandler(object sender, EventArgs e)
        {
            // A dimension of 20 or less is left unchanged. 16x16 stays 16x16, while 30x30 becomes
            // 10x10.
            if (widthNumericUpDown.Value > resizeStep)
            {
                widthNumericUpDown.Value -= resizeStep;
            }
            if (heightNumericUpDown.Value > resizeStep)
            {
                heightNumericUpDown.Value -= resizeStep;
            }
            ReloadThumbnailOrIcon();
        }

        private void MenuStandardSizesDropDownOpeningEventHandler(object sender, EventArgs e)
        {
            // Only an exact "WxH" match gets the check mark, so a non-square 100x60 checks no
            // entry.
            var wXh = string.Format("{0}x{1}", widthNumericUpDown.Value, heightNumericUpDown.Value);
            foreach (ToolStripItem menu in menuStandardSizes.DropDownItems)
            {
                var it = menu as ToolStripMenuItem;
                if (it != null)
                {
                    it.Checked = (menu.Text == wXh);
                }
            }
        }

        /// <summary>
        /// Reads the item text as "WxH". A part that does not parse leaves that box as it was, but
        /// the reload still runs.
        /// </summary>
        private void MenusStandardSizesClickEventHandler(object sender, EventArgs e)
        {
            var senderMenu = sender as ToolStripMenuItem;
            if (senderMenu != null)
            {
                var parts = senderMenu.Text.Split('x');
                int val;
                if ((parts.Length > 0) && int.TryParse(parts[0], out val))
                {
                    widthNumericUpDown.Value = val;
                }
                if ((parts.Length > 1) && int.TryParse(parts[1], out val))
                {
                    heightNumericUpDown.Value = val;
                }
                ReloadThumbnailOrIcon();
            }
        }

        private void MenuStandardSizeNextClickEventHandler(object sender, EventArgs e)
        {
            CycleStandardSizes(true);
        }

        private void MenuStandardSizePreviousClickEventHandler(object sender, EventArgs e)
        {
            CycleStandardSizes(false);
        }

        private void MenuSaveImageAsClickEventHandler(object sender, EventArgs e)
        {
            if ((thumbPictureBox.Image != null) && (thumbSaveFileDialog.ShowDialog() == DialogResult.OK))
            {
                // Order matches the save dialog's Filter, and FilterIndex is 1-based. Index 1
                // (Bitmap) selects Bmp. The format follows the chosen filter, not the typed
                // extension.
                ImageFormat[] exportFormats = {ImageFormat.Bmp, ImageFormat.Gif, ImageFormat.Jpeg, ImageFormat.Png};
                thumbPictureBox.Image.Save(thumbSaveFileDialog.FileName, exportFormats[thumbSaveFileDialog.FilterIndex - 1]);
            }
        }

        private void MenuCopyClickEventHandler(object sender, EventArgs e)
        {
            if (thumbPictureBox.Image != null)
            {
                // Copies what is on screen, including any grayscale, rotation or flip.
                Clipboard.SetImage(thumbPictureBox.Image);
            }
        }

        private void MenusRotateFlipClickEventHandler(object sender, EventArgs e)
        {
            var senderMenu = sender as ToolStripMenuItem;
            if ((thumbPictureBox.Image != null) && (senderMenu != null))
            {
                // A copy is turned: Mono's libgdiplus leaves a bitmap that has been drawn
                // unflipped, or crashes, when it is turned in place.
                var old = (Image) thumbPictureBox.Image.Clone();
                // The picture box is cleared before the copy is turned and then shown again. The
                // new size is then re-centred.
                thumbPictureBox.Image = null;
                // An item without a RotateFlipType tag shows the copy unchanged.
                if (senderMenu.Tag is RotateFlipType)
                {
                    old.RotateFlip((RotateFlipType) senderMenu.Tag);
                }
                thumbPictureBox.Image = old;
                UpdateImagePosition();
            }
        }

        /// <summary>
        /// The current image is stored for undo before the grayscale version replaces it on screen.
        /// </summary>
        private void DoGrayscale()
        {
            undoGrayscaleImage = thumbPictureBox.Image;
            thumbPictureBox.Image = ThumbnailUtils.MakeGrayscale(thumbPictureBox.Image as Bitmap);
        }

        private void MenuGrayscaleModeClickEventHandler(object sender, EventArgs e)
        {
            // CheckOnClick has already flipped Checked when Click runs, so Checked is the new
            // state here. Unchecking puts back the image stored by DoGrayscale. The reset in
            // ReloadThumbnailOrIcon sets Checked in code, which does not raise Click.
            if (menuGrayscaleMode.Checked && (thumbPictureBox.Image != null))
            {
                DoGrayscale();
            }
            else
            {
                thumbPictureBox.Image = undoGrayscaleImage;
            }
        }

        private void MenuBackColorClickEventHandler(object sender, EventArgs e)
        {
            // Panel and picture box get the same colour so the area around a small image matches
            // it.
            colorDialog.Color = thumbPictureBox.BackColor;
            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                thumbPanel.BackColor = thumbPictureBox.BackColor = colorDialog.Color;
            }
        }

        private void MenuGlassModeCheckedChangedEventHandler(object sender, EventArgs e)
        {
            // CheckedChanged fires for both clicks and changes made in code.
            extendGlass(menuGlassMode.Checked);
        }

        private void MenuNakedModeCheckedChangedEventHandler(object sender, EventArgs e)
        {
            // Naked mode hides the top panel, the title-bar control box and the scroll bars
            // together. Glass is applied again because its margin depends on topPanel.Visible, and
            // the image is re-centred in the resized panel.
            thumbPanel.AutoScroll = ControlBox = topPanel.Visible = !menuNakedMode.Checked;
            extendGlass(menuGlassMode.Checked);
            UpdateImagePosition();
        }

        private void MenuAboutURLClickEventHandler(object sender, EventArgs e)
        {
            // Opens the URL held in the resources through the shell.
            Process.Start(Resources.AppURL);
        }

        private void MenuShareClickEventHandler(object sender, EventArgs e)
        {
            Process.Start(Resources.ShareURL);
        }

        private void QuitToolStripMenuItemClickEventHandler(object sender, EventArgs e)
        {
            Close();
        }

        private void MainFormOnResize(object sender, EventArgs e)
        {
            UpdateImagePosition();
        }

        /// <summary>
        /// KeyPreview is set, so these keys reach the form before the focused control.
        /// </summary>
        private void MainFormKeyDownEventHandler(object sender, KeyEventArgs e)
        {
            if (e.Control)
            {
                switch (e.KeyCode)
                {
                    // Numeric-keypad plus and minus with Ctrl. The menu's own ShortcutKeys cover
                    // only the main-keyboard Oemplus and OemMinus.
                    case Keys.Add:
                        menuMakeBigger.PerformClick();
                        e.Handled = e.SuppressKeyPress = true;
                        break;

                    case Keys.Subtract:
                        menuMakeSmaller.PerformClick();
                        e.Handled = e.SuppressKeyPress = true;
                        break;
                }
            }
            // Several of these items show only a ShortcutKeyDisplayString and have no
            // ShortcutKeys, so this switch is what makes the Alt keys work.
            if (e.Alt)
            {
                switch (e.KeyCode)
                {
                    case Keys.L:
                        menuRotateLeft.PerformClick();
                        e.Handled = e.SuppressKeyPress = true;
                        break;

                    case Keys.R:
                        menuRotateRight.PerformClick();
                        e.Handled = e.SuppressKeyPress = true;
                        break;

                    case Keys.H:
                        menuHorizontalFlip.PerformClick();
                        e.Handled = e.SuppressKeyPress = true;
                        break;

                    case Keys.V:
                        menuVerticalFlip.PerformClick();
                        e.Handled = e.SuppressKeyPress = true;
                        break;

                    case Keys.D0:
                    case Keys.NumPad0:
                        menuStandardSize512x512.PerformClick();
                        e.Handled = e.SuppressKeyPress = true;
                        break;

                    case Keys.Add:
                    case Keys.Oemplus:
                        menuStandardSizeNext.PerformClick();
                        e.Handled = e.SuppressKeyPress = true;
                        break;

                    case Keys.Subtract:
                    case Keys.OemMinus:
                        menuStandardSizePrevious.PerformClick();
                        e.Handled = e.SuppressKeyPress = true;
                        break;
                }
            }
            switch (e.KeyCode)
            {
                case Keys.F3:
                    selectFileButton.PerformClick();
                    e.Handled = e.SuppressKeyPress = true;
                    break;

                case Keys.F5:
                    reloadButton.PerformClick();
                    e.Handled = e.SuppressKeyPress = true;
                    break;
            }
        }

        private void MainFormDragEnterEventHandler(object sender, DragEventArgs e)
        {
            // Only file drops are accepted. Anything else shows the no-drop cursor and never
            // reaches DragDrop.
            e.Effect = (e.Data.GetDataPresent(DataFormats.FileDrop)) ? DragDropEffects.Scroll | DragDropEffects.Copy | DragDropEffects.Move : DragDropEffects.None;
        }

        private void MainFormDragDropEventHandler(object sender, DragEventArgs e)
        {
            var fileDrop = (string[]) e.Data.GetData(DataFormats.FileDrop, false);
            // Only the first dropped file is shown; the rest are ignored.
            if (fileDrop.Length > 0)
            {
                SetFileForThumbnail(fileDrop[0]);
            }
        }
    }
}
