using System;
using System.Windows.Forms;
using Shareable;
using Shareable.domain;
using Shareable.service;
using Shareable.ui;

namespace Example
{
    // The library's example: registers an AppService on an SQLite file of its own, opens the app-setting
    // dialog for a new setting and prints the setting it gets back.
    static class Program
    {
        static void Main()
        {
            Entry.Instance.setAppService(new AppService("Data Source=example.db", "sqlite"));

            FormAppSetting form = new FormAppSetting(null, true);
            Application.Run(form);

            AppSetting setting = form.getResult();
            if (setting == null)
            {
                Console.WriteLine("No setting came back.");
            }
            else
            {
                Console.WriteLine("Setting " + setting.getCode() + " = " + setting.getValue());
            }
        }
    }
}
