// Stand-in for the licensing helper (namespace C1.Util.Licensing). Its licence check always
// refuses: no key, setting, start or date lets it pass.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace C1.Util.Licensing
{
    public static class ProviderInfo
    {
        /// <summary>Refuses the licence of every component with a LicenseException.</summary>
        public static void Validate(Type type, object instance)
        {
            throw new LicenseException(type, instance, "No valid licence was found for " + type.Name + ".");
        }

        /// <summary>A plain about box naming the component and its assembly's version.</summary>
        public static void ShowAboutBox(object component)
        {
            Type type = component.GetType();
            using (Form box = new Form())
            {
                box.Text = "About " + type.Name;
                box.FormBorderStyle = FormBorderStyle.FixedDialog;
                box.ClientSize = new System.Drawing.Size(320, 80);
                box.Controls.Add(new Label
                {
                    Dock = DockStyle.Fill,
                    Text = type.FullName + Environment.NewLine + "Version " + type.Assembly.GetName().Version,
                    TextAlign = System.Drawing.ContentAlignment.MiddleCenter
                });
                box.ShowDialog();
            }
        }
    }
}
