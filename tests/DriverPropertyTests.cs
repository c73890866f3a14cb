/*
 * Checks the driver's property class through its panels and driver 0's settings table, with a
 * fresh DriverProperty per test because xUnit builds a new instance for each. Open writes
 * "key=value" pairs into the table and loads the group's panel from them, and Stored reads one key
 * back. Most tests set codes, load or save a panel, then compare the table.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using ComSystem.BaseClasses.EditDriver;
using Xunit;

namespace ComSystem.Drivers.RENVAREX_SSIO.Tests
{
	public class DriverPropertyTests
	{
		private DriverProperty pDriver = new DriverProperty();

		/// <summary>
		/// Stores "key=value" settings for driver 0, then opens the group's panel and loads them.
		/// </summary>
		private DriverControl Open(string strGroup, params string[] strSettings)
		{
			foreach (string strSetting in strSettings)
			{
				string[] strParts = strSetting.Split('=');
				pDriver.DriverAPIs(0)[strParts[0]] = strParts[1];
			}
			DriverControl pPanel = (DriverControl)pDriver.NewGUI(0, strGroup);
			pPanel.DoDataExchange(false);
			return (pPanel);
		}

		private object Stored(string strKey)
		{
			return (pDriver.DriverAPIs(0)[strKey]);
		}

		[Fact]
		public void NameAndMakerComeFromStringResource()
		{
			Assert.Equal("SSIO", pDriver.GetPropertyName(0));
			Assert.Equal("RENVAREX", pDriver.GetPropertyMakerName(0));
		}

		[Fact]
		public void EachGroupGivesItsPanelWithSettingsAndGroup()
		{
			Assert.IsType<MachineSIOControl>(pDriver.NewGUI(0, "guimachinesio"));
			Assert.IsType<PortSIOControl>(pDriver.NewGUI(0, "guiportsio"));
			foreach (string strGroup in new string[] { "guibitdevice", "guiworddevice", "guidsystemdevice" })
			{
				DriverControl pPanel = (DriverControl)pDriver.NewGUI(7, strGroup);
				Assert.IsType<DeviceControl>(pPanel);
				// A panel must share the very table of the driver ID it was opened for, here 7,
				// not a copy.
				Assert.Same(pDriver.DriverAPIs(7), pPanel.DriverAPIs);
				Assert.Equal(strGroup, pPanel.Group);
			}
			Assert.Null(pDriver.NewGUI(0, "guiunknown"));
		}

		[Fact]
		public void SerialPanelLoadsAndSavesStoredCodes()
		{
			DriverControl pPanel = Open("guiportsio", "[sio],siotype=2", "[sio],speed=0096", "[sio],length=1",
				"[sio],parity=4", "[sio],stop=2", "[sio],flow=2", "[sio],timeout=5", "[sio],retry=7", "[sio],txwait=9");
			ComboBox pSpeed = (ComboBox)pPanel.ControlGet("cbSpeed");
			Assert.Equal(7, pSpeed.Items.Count);
			// Stored codes differ from shown text: speed "0096" shows as "9600", and 115200 saves
			// as "1152" below.
			Assert.Equal("9600", pSpeed.Text);
			foreach (string strName in new string[] { "rdRS422_2", "rdLength7", "rdParityOdd", "rdStop2", "rdFlowXONXOFF" })
			{
				Assert.True(((RadioButton)pPanel.ControlGet(strName)).Checked, strName);
			}
			Assert.Equal("5", pPanel.ControlGet("udTimeout").Text);

			Hashtable pExpected = (Hashtable)pDriver.DriverAPIs(0).Clone();
			pExpected["[sio],speed"] = "1152";
			// Clearing the table before saving proves the save writes every exchanged key itself,
			// so only the speed differs.
			pDriver.DriverAPIs(0).Clear();
			pSpeed.SelectedItem = "115200";
			pPanel.DoDataExchange(true);
			Assert.Equal(pExpected, pDriver.DriverAPIs(0));

			// Visible reports true only once the control's parents are shown, so the panel goes on
			// a shown form; the station fields should stay hidden.
			using (Form pForm = new Form())
			{
				pForm.Controls.Add(pPanel);
				pForm.Show();
				Assert.True(pPanel.ControlGet("udTimeout").Visible);
				Assert.False(pPanel.ControlGet("lbStation").Visible);
				Assert.False(pPanel.ControlGet("udStation").Visible);
			}
		}

		[Fact]
		public void SerialPanelFallsBackToLastAcceptedValueOnSave()
		{
			DriverControl pPanel = Open("guiportsio", "[sio],timeout=5", "[sio],retry=7");
			NumericUpDown pTimeout = (NumericUpDown)pPanel.ControlGet("udTimeout");
			NumericUpDown pRetry = (NumericUpDown)pPanel.ControlGet("udRetry");

			// Timeout 0 and 200, typed text 1000 and retry 256 are all rejected, so 5 and 7 stay
			// stored, while 127 below is accepted.
			foreach (decimal decRejected in new decimal[] { 0, 200 })
			{
				pTimeout.Value = decRejected;
				pPanel.DoDataExchange(true);
				Assert.Equal("5", Stored("[sio],timeout"));
			}
			pTimeout.Text = "1000";
			pRetry.Value = 256;
			pPanel.DoDataExchange(true);
			Assert.Equal("5", Stored("[sio],timeout"));
			Assert.Equal("7", Stored("[sio],retry"));

			pTimeout.Value = 127;
			pPanel.DoDataExchange(true);
			Assert.Equal("127", Stored("[sio],timeout"));

			// Cleared or signed text falls back too, on save and on load.
			foreach (string strText in new string[] { "", "-" })
			{
				foreach (string strName in new string[] { "udTimeout", "udRetry", "udTxWait" })
				{
					pPanel.ControlGet(strName).Text = strText;
				}
				// Empty text is saved and "-" is loaded; neither changes the table, and txwait
				// keeps the 0 its control started with.
				pPanel.DoDataExchange(strText == "");
			}
			Assert.Equal("127", Stored("[sio],timeout"));
			Assert.Equal("7", Stored("[sio],retry"));
			Assert.Equal("0", Stored("[sio],txwait"));
		}

		[Fact]
		public void NodePanelGreysOutAddressForS10VAndPadsItForS10mini()
		{
			DriverControl pPanel = Open("guimachinesio", "[node],model=0");
			TextBox pAddress = (TextBox)pPanel.ControlGet("txtExtAddress");
			// Model code 0 greys out the address; checking S10mini enables it at once, without a
			// save.
			Assert.False(pAddress.Enabled);

			((RadioButton)pPanel.ControlGet("rdS10mini")).Checked = true;
			Assert.True(pAddress.Enabled);
			pAddress.Text = "1F";
			pPanel.DoDataExchange(true);
			Assert.Equal("1", Stored("[node],model"));
			// The hex address is saved padded to eight digits, so "1F" becomes "0000001F".
			Assert.Equal("0000001F", Stored("[node],ExtAddress"));
		}

		[Fact]
		public void NodePanelRollsBackBadAddressToLastAccepted()
		{
			DriverControl pPanel = Open("guimachinesio", "[node],model=1", "[node],ExtAddress=1F");
			TextBox pAddress = (TextBox)pPanel.ControlGet("txtExtAddress");
			Assert.Equal("0000001F", pAddress.Text);

			foreach (string strStored in new string[] { "100000000", "XYZ" })
			{
				// An address longer than eight hex digits or not hex is refused on load, and the
				// last shown value stays.
				pDriver.DriverAPIs(0)["[node],ExtAddress"] = strStored;
				pPanel.DoDataExchange(false);
				Assert.Equal("0000001F", pAddress.Text);
			}

			pAddress.Text = "12";
			pAddress.Text = "12G";
			Assert.Equal("12", pAddress.Text);
		}

		[Fact]
		public void SummariesListStoredSettings()
		{
			// Summaries are built from the table, not from the opened panel, so node keys show
			// although the serial panel was opened.
			Open("guiportsio", "[node],model=1", "[node],ExtAddress=1F", "[sio],speed=0096", "[sio],parity=2");
			string strNode = (string)pDriver.GetPropertySummary(0, "[node,summary]");
			Assert.Contains("PLC model: S10mini", strNode);
			Assert.Contains("Extended memory address (hex): 0000001F", strNode);

			pDriver.DriverAPIs(0)["[node],model"] = "0";
			strNode = (string)pDriver.GetPropertySummary(0, "[node,summary]");
			Assert.Contains("PLC model: S10V", strNode);
			Assert.DoesNotContain("0000001F", strNode);

			string strSio = (string)pDriver.GetPropertySummary(0, "[sio,summary]");
			// A key with no title appears under its raw name, with the control's shown text as its
			// value.
			Assert.Contains("[sio],speed: 9600", strSio);
			Assert.Contains("[sio],parity: Even", strSio);
			Assert.Null(pDriver.GetPropertySummary(0, "[unknown,summary]"));
		}
	}
}
