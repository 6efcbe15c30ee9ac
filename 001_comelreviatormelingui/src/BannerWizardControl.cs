/*
 * Base for wizard pages that show a banner strip above a content area. The constructor builds a
 * banner panel holding a title label and a subtitle label, plus a center panel below it. It lays
 * both out with constraint strings and hooks banner_paint to draw the banner image. Subclasses
 * place their content in the center panel, which getMainControl returns.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace com.elrevia.tormelin.gui
{
    public abstract class BannerWizardControl : WizardControl
    {
        private Label titleLabel;
        private Label subLabel;
        private UserControl bannerPanel;
        [com.ms.vjsharp.cor.JavaFlags(4)]
        public UserControl centerPanel;
        private FormLayoutEngine bannerEngine;
        [com.ms.vjsharp.cor.JavaFlags(4)]
        public FormLayoutEngine centerEngine;
        private System.Drawing.Image banner;

        public BannerWizardControl(System.String Title, System.String SubTitle) : base()
        {
            bannerEngine = new FormLayoutEngine();
            centerEngine = new FormLayoutEngine();
            banner = null;
            image = null;
            // Any failure to load the banner image is swallowed and banner stays null. The page
            // still builds, just without the image and without a banner-sized panel.
            try
            {
                banner = IconCache.getIcon(new com.elrevia.tormelin.gui.view.IconInfo("wizardbanner.gif"));
            }
            catch (System.Exception ie)
            {
            }

            titleLabel = new Label();
            titleLabel.Text = Title;
            titleLabel.Name = "titleLabel";
            titleLabel.BackColor = background;
            subLabel = new Label();
            subLabel.Text = SubTitle;
            subLabel.Name = "subLabel";
            subLabel.BackColor = background;

            bannerPanel = new UserControl();
            bannerPanel.Controls.Add(titleLabel);
            bannerPanel.Controls.Add(subLabel);
            bannerPanel.Name = "bannerPanel";

            // The banner panel takes the image's size, so its height matches the image.
            if (banner != null)
                bannerPanel.Size = new System.Drawing.Size(banner.Width, banner.Height);

            bannerPanel.Paint += new System.Windows.Forms.PaintEventHandler(banner_paint);

            centerPanel = new UserControl();
            centerPanel.Name = "centerPanel";

            this.Controls.Add(bannerPanel);
            this.Controls.Add(centerPanel);

            bannerEngine.SetEnabled(bannerPanel, true);
            bannerEngine.setConstraints("titleLabel.left=form.left+24, titleLabel.top=form.top+12, subLabel.left=form.left+48, subLabel.top=titleLabel.bottom+6");
            TabOrder.setTabOrder("titleLabel, subLabel", bannerPanel);
            engine.SetEnabled(this, true);
            // The banner spans the full width at the top, and the center panel fills everything
            // from 6 pixels below it to the bottom.
            engine.setConstraints("bannerPanel.left=form.left, bannerPanel.top=form.top, bannerPanel.right=form.right, centerPanel.left=form.left, centerPanel.top=bannerPanel.bottom+6, centerPanel.bottom=form.bottom, centerPanel.right=form.right");
            TabOrder.setTabOrder("bannerPanel, centerPanel", this);
        }

        public virtual void banner_paint(System.Object sender, System.Windows.Forms.PaintEventArgs e)
        {
            System.Drawing.Graphics g = bannerPanel.CreateGraphics();
            if (banner != null)
            {
                if (!painted) painted = true;
                int width = bannerPanel.Size.Width;
                int height = bannerPanel.Size.Height;
                int x = 0;
                int y = 0;
                // The image is pushed to the right and bottom edges when the panel is larger than
                // it. For a 500 by 60 panel and a 400 by 60 image, x is 100 and y is 0. In a
                // narrower panel x stays 0.
                if ((width - banner.Width) > 0)
                {
                    x = width - banner.Width;
                }
                if ((height - banner.Height) > 0)
                {
                    y = height - banner.Height;
                }
                // The whole panel is filled first, so any area the image does not cover takes the
                // brush color.
                g.FillRectangle(brush, 0, 0, width, height);
                g.DrawImage(banner, new System.Drawing.Point(x, y));
            }
        }
        
        [com.ms.vjsharp.cor.JavaFlags(4)]
        public override System.Windows.Forms.Control getMainControl()
        {
            // Returns the center panel, not the page itself, as the control that holds the wizard
            // content.
            return centerPanel;
        }
    }
}
