// Stands in for the editor that loads the driver: it keeps the settings in a "key=value" file,
// shows each panel the driver serves, and on OK saves them and prints the settings and summaries.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using ComSystem.BaseClasses.EditDriver;

namespace ComSystem.Drivers.RENVAREX_SSIO.Example
{
	/// <summary>
	/// Loads a "key=value" settings file named by the first argument into driver 0's table, shows
	/// one tab per panel group and, on OK, saves every panel back, rewrites the file sorted and
	/// prints the settings and both summaries.
	/// </summary>
	static class Program
	{
		[STAThread]
		static void Main(string[] args)
		{
			string strPath = args[0];
			DriverProperty pDriver = new DriverProperty();
			// Driver 0's table is the one the panels read and write, so it is filled from the file
			// before any panel is made; a missing file starts from an empty table.
			Hashtable pSettings = pDriver.DriverAPIs(0);
			if (File.Exists(strPath))
			{
				foreach (string strLine in File.ReadAllLines(strPath))
				{
					int idx = strLine.IndexOf('=');
					if (idx > 0)
					{
						// The line splits at its first '=', so "[sio],speed=0096" stores "0096"
						// under "[sio],speed"; lines with no '=' or an empty key are skipped, and
						// a repeated key keeps its last value.
						pSettings[strLine.Substring(0, idx)] = strLine.Substring(idx + 1);
					}
				}
			}

			Form pForm = new Form();
			pForm.Text = String.Format("{0} - {1}", pDriver.GetPropertyName(0), pDriver.GetPropertyMakerName(0));
			pForm.ClientSize = new System.Drawing.Size(560, 360);
			TabControl pTabs = new TabControl();
			pTabs.Dock = DockStyle.Fill;
			List<DriverControl> pPanels = new List<DriverControl>();
			foreach (string strGroup in new string[] { "guimachinesio", "guiportsio", "guibitdevice", "guiworddevice", "guidsystemdevice" })
			{
				DriverControl pPanel = (DriverControl)pDriver.NewGUI(0, strGroup);
				pPanel.DoDataExchange(false);
				TabPage pPage = new TabPage(strGroup);
				pPage.Controls.Add(pPanel);
				pTabs.TabPages.Add(pPage);
				pPanels.Add(pPanel);
			}

			Button pOK = new Button();
			pOK.Text = "OK";
			pOK.Dock = DockStyle.Bottom;
			pOK.Click += delegate
			{
				foreach (DriverControl pPanel in pPanels)
				{
					pPanel.DoDataExchange(true);
				}
				List<string> strLines = new List<string>();
				foreach (DictionaryEntry pEntry in pSettings)
				{
					strLines.Add(pEntry.Key + "=" + pEntry.Value);
				}
				// Hashtable order is not defined, so ordinal sorting keeps the file and console
				// output stable.
				strLines.Sort(StringComparer.Ordinal);
				File.WriteAllLines(strPath, strLines);
				Console.WriteLine(String.Join(Environment.NewLine, strLines));
				Console.WriteLine(pDriver.GetPropertySummary(0, "[node,summary]"));
				Console.WriteLine(pDriver.GetPropertySummary(0, "[sio,summary]"));
				pForm.Close();
			};
			// The filling tabs are added before the bottom button so docking lays out the button
			// first and the tabs take the remaining space.
			pForm.Controls.Add(pTabs);
			pForm.Controls.Add(pOK);
			Application.Run(pForm);
		}
	}
}
