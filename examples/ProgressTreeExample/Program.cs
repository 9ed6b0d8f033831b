// Shows a ProgressTree while a timer moves each account given on the command line from Todos
// through In progress to Processed, one step a second; with --save FILE it then writes the tree.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Evveto.VirtualProgressTree;

internal static class Program
{
    [STAThread]
    private static void Main(string[] args)
    {
        List<string> accounts = new List<string>(args);
        string saveFile = null;
        // "--save FILE" must come first. Both words are removed so the rest are account names, and
        // a lone "--save" is kept as an account name.
        if (accounts.Count > 1 && accounts[0] == "--save")
        {
            saveFile = accounts[1];
            accounts.RemoveRange(0, 2);
        }

        ProgressItemsController controller = new ProgressItemsController();
        controller.InitializeContainers();
        controller.Initialize(string.Empty);
        ProgressTree tree = new ProgressTree { Dock = DockStyle.Fill, DataSource = controller.RootProgressItem };
        // Redraws the tree each time SendUpdateRowsEvent raises RowsUpdated.
        controller.RowsUpdated += (sender, e) => tree.Invalidate();
        foreach (string account in accounts)
        {
            controller.AddTodosItem(new ProgressItem { Id = account, Text = account, Type = ProgressItemType.AccountTodo });
        }

        Form form = new Form { Text = "Progress tree", Width = 400, Height = 300 };
        form.Controls.Add(tree);
        int next = 0;
        // converting makes the ticks alternate: one tick starts account next and the following
        // tick completes it. With two accounts, the timer stops on the fourth tick.
        bool converting = false;
        Timer timer = new Timer { Interval = 1000 };
        timer.Tick += (sender, e) =>
        {
            if (converting)
            {
                // The success type is set before the move, because the in-progress container goes
                // into Processed with whatever type it has.
                controller.ContainerInProgress.Type = ProgressItemType.AccountSuccess;
                controller.AddCompletedItem(controller.ContainerInProgress);
                next++;
                converting = false;
            }
            else if (next < accounts.Count)
            {
                controller.AddInProgressItem(new ProgressItem { Id = accounts[next], Text = accounts[next], Type = ProgressItemType.AccountInProgress });
                controller.InsertInformationItem(accounts[next], "Converting " + accounts[next]);
                converting = true;
            }
            controller.SendUpdateRowsEvent();
            // With no accounts this holds on the first tick; without --save, saveFile is still
            // null here.
            if (next == accounts.Count)
            {
                timer.Stop();
                tree.SaveToFile(saveFile);
            }
        };
        timer.Start();
        // Runs the message loop, which delivers the timer's ticks until the form closes.
        Application.Run(form);
    }
}
