/*
 * Drives an ATV31DriveV1GridPanel, hosted on a shown form, through two models and an empty model
 * id, and checks the row count, which row ends up current after a move, and how many
 * SafetyPopupWindow dialogs were answered. Each move check runs a WinForms timer that sets the
 * DialogResult of any open popup, so a popup raised while CurrentCell is assigned closes without
 * user input. Main returns the number of failed checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DeviceView.TabsPanel.DeviceGridPanel;
using GUIDeviceLibrary.SafetyPopup;
using ParametersManager.Architecture;
using ParametersManager.Valorizations.Model;

static class Tests
{
    static ATV31DriveV1GridPanel panel = new ATV31DriveV1GridPanel();
    static int checks, failed;

    static void Check(string name, bool ok)
    {
        checks++;
        if (!ok)
        {
            failed++;
            Console.WriteLine("FAILED: " + name);
        }
    }

    /// <summary>
    /// Passes when the current row equals currentRow and the timer answered exactly popupsShown
    /// popups.
    /// </summary>
    static void Check(string name, int row, DialogResult answer, int currentRow, int popupsShown)
    {
        int popups = 0;
        Timer timer = new Timer();
        timer.Tick += delegate
        {
            foreach (Form popup in Application.OpenForms.OfType<SafetyPopupWindow>().ToArray())
            {
                popups++;
                popup.DialogResult = answer;
            }
        };
        timer.Start();
        // Selects the first cell of the target row; a safety popup, if one opens, shows up here.
        panel.CurrentCell = panel.Rows[row].Cells[0];
        timer.Stop();
        Check(name, panel.CurrentCellAddress.Y == currentRow && popups == popupsShown);
    }

    [STAThread]
    static int Main()
    {
        new Form { Controls = { panel } }.Show();
        ParametersManagerPort port = new ParametersManagerPort();
        port["A"] = new Model { new Parameter { Id = "ACC" }, new Parameter { Id = "tCC", SafetyMessage = "Check the motor" } };
        port["B"] = new Model { new Parameter { Id = "ACC", SafetyMessage = "Check the load" }, new Parameter { Id = "tCC" } };

        panel.SetPropertyValue("DATA_SOURCE_PMPORT_MODELID", new KeyValuePair<IParametersManagerPort, string>(port, "A"));
        Check("A shows its parameters", panel.Rows.Count == 2);
        // In model A, only tCC has a SafetyMessage. Moving from row 0 to row 1 should raise one
        // popup, and Cancel should keep row 0 current.
        Check("tCC asks, Cancel stays", 1, DialogResult.Cancel, 0, 1);
        Check("tCC asks, OK moves", 1, DialogResult.OK, 1, 1);

        panel.UpdatePropertyValue("DATA_SOURCE_PMPORT_MODELID", new KeyValuePair<IParametersManagerPort, string>(port, "B"));
        // In model B, tCC has no SafetyMessage, so the move to row 1 succeeds with no popup even
        // though the answer is Cancel.
        Check("B: tCC moves, no popup", 1, DialogResult.Cancel, 1, 0);
        Check("B: ACC asks", 0, DialogResult.Cancel, 1, 1);

        // An empty model id makes GridPanel set DataSource to null, which leaves zero rows.
        panel.SetPropertyValue("DATA_SOURCE_PMPORT_MODELID", new KeyValuePair<IParametersManagerPort, string>(port, ""));
        Check("empty model id loads nothing", panel.Rows.Count == 0);

        Console.WriteLine(checks - failed + " passed, " + failed + " failed");
        return failed;
    }
}
