/*
 * Each test builds a fresh instance, and its constructor registers an AppService on a new temp
 * SQLite file through Entry.Instance. The tests show a setting in the dialog, edit it and read it
 * back, cancel the dialog and save through Entry.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Shareable.domain;
using Shareable.service;
using Shareable.ui;
using Xunit;

namespace Shareable.Tests
{
    public class FormAppSettingTests
    {
        public FormAppSettingTests()
        {
            Entry.Instance.setAppService(new AppService("Data Source=" + Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db"), "sqlite"));
        }

        /// <summary>
        /// The dialog's text boxes in control order: application name, code, value, type, control
        /// name, property name and page.
        /// </summary>
        private static TextBox[] boxes(Form form) => form.Controls[0].Controls.OfType<TextBox>().ToArray();

        [Fact]
        public void DialogShowsTheSettingAndFillsEditsBack()
        {
            AppSetting setting = new AppSetting { applicationName = "shop", code = "title", value = "My shop", type = "string", controlName = "lblTitle", propertyName = "Text", page = "home.aspx" };
            using (FormAppSetting form = new FormAppSetting(setting, false))
            {
                Assert.Equal(new[] { "shop", "title", "My shop", "string", "lblTitle", "Text", "home.aspx" }, boxes(form).Select(box => box.Text));

                boxes(form)[2].Text = "Our shop";
                AppSetting edited = new AppSetting();
                form.fillAppSetting(edited);
                Assert.Equal(("shop", "title", "Our shop", "home.aspx"), (edited.applicationName, edited.code, edited.value, edited.page));
            }
            using (FormAppSetting form = new FormAppSetting(null, true))
            {
                Assert.All(boxes(form), box => Assert.Equal("", box.Text));
                // A null setting with the new flag still yields a blank setting before any button
                // is pressed.
                Assert.NotNull(form.getResult());
            }
        }

        [Fact]
        public void CancelLeavesNoResult()
        {
            using (FormAppSetting form = new FormAppSetting(Entry.Instance.getNewAppSetting(), true))
            {
                form.Show();
                // The last button of the only panel is the cancel button: pressing it clears the
                // result and hides the form.
                form.Controls[0].Controls.OfType<Panel>().Single().Controls.OfType<Button>().Last().PerformClick();
                Assert.Null(form.getResult());
                Assert.False(form.Visible);
            }
        }

        [Fact]
        public void SavingGivesNullWhereTheDaoThrows()
        {
            // On a fresh database file the dao throws, and Entry turns that into null.
            Assert.Null(Entry.Instance.saveAppSetting(Entry.Instance.getNewAppSetting(), true));
        }
    }
}
