// Stand-in for the editor's driver base classes (ComSystem.BaseClasses.EditDriver), which are not
// published: only what the driver calls. The settings live in memory, one table per driver.
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Forms;

namespace ComSystem.BaseClasses.EditDriver
{
	public interface IDriverControl
	{
	}

	public class DriverProperty
	{
		private Hashtable m_DriverAPIs = new Hashtable();

		/// <summary>
		/// The editor has no panel of its own here.
		/// </summary>
		public virtual IDriverControl NewGUI(UInt32 DriverID, string Group)
		{
			return (null);
		}

		public virtual UInt32 InQuiry(UInt32 DriverID, string Key)
		{
			return (0);
		}

		public virtual object GetPropertySummary(UInt32 DriverID, string strKey)
		{
			return (null);
		}

		public virtual object GetPropertyName(UInt32 DriverID)
		{
			return (null);
		}

		public virtual object GetPropertyMakerName(UInt32 DriverID)
		{
			return (null);
		}

		/// <summary>
		/// The settings the editor keeps for one driver: key to string value.
		/// </summary>
		public Hashtable DriverAPIs(UInt32 DriverID)
		{
			if (!m_DriverAPIs.ContainsKey(DriverID))
			{
				m_DriverAPIs[DriverID] = new Hashtable();
			}
			return ((Hashtable)m_DriverAPIs[DriverID]);
		}
	}

	public class DriverControl : UserControl, IDriverControl
	{
		public Hashtable DriverAPIs;
		public string Group;
		protected Hashtable m_TitleTbl = new Hashtable();
		protected bool m_IsSummary = false;
		/// <summary>
		/// Key to the controls exchanged under it, in order, while a summary is built.
		/// </summary>
		private OrderedDictionary m_Exchanged = new OrderedDictionary();

		public virtual uint DoDataExchange(bool bSave)
		{
			return (0);
		}

		public Control ControlGet(string strName)
		{
			Control[] pControls = Controls.Find(strName, true);
			return (pControls.Length > 0 ? pControls[0] : null);
		}

		public void ControlShow(string strName, bool bShow)
		{
			ControlGet(strName).Visible = bShow;
		}

		public void DDX_Radio(bool bSave, string strName, string strKey, string strValue)
		{
			DDX_Radio(bSave, (RadioButton)ControlGet(strName), strKey, strValue);
		}

		public void DDX_Radio(bool bSave, RadioButton pRadio, string strKey, string strValue)
		{
			if (bSave && pRadio.Checked)
			{
				DriverAPIs[strKey] = strValue;
			}
			else if (!bSave && DriverAPIs.ContainsKey(strKey))
			{
				pRadio.Checked = strValue.Equals(DriverAPIs[strKey]);
			}
			Exchanged(strKey, pRadio);
		}

		public void DDX_Combo(bool bSave, string strName, string strKey, params string[] strCodes)
		{
			ComboBox pCombo = (ComboBox)ControlGet(strName);
			if (bSave && pCombo.SelectedIndex >= 0)
			{
				DriverAPIs[strKey] = strCodes[pCombo.SelectedIndex];
			}
			else if (!bSave && DriverAPIs.ContainsKey(strKey))
			{
				pCombo.SelectedIndex = Array.IndexOf(strCodes, DriverAPIs[strKey]);
			}
			Exchanged(strKey, pCombo);
		}

		public void DDX_Text(bool bSave, Control pControl, string strKey)
		{
			if (bSave)
			{
				DriverAPIs[strKey] = pControl.Text;
			}
			else if (DriverAPIs.ContainsKey(strKey))
			{
				pControl.Text = (string)DriverAPIs[strKey];
			}
			Exchanged(strKey, pControl);
		}

		private void Exchanged(string strKey, Control pControl)
		{
			if (m_IsSummary)
			{
				if (!m_Exchanged.Contains(strKey))
				{
					m_Exchanged[strKey] = new ArrayList();
				}
				((ArrayList)m_Exchanged[strKey]).Add(pControl);
			}
		}

		/// <summary>
		/// Loads the stored settings and gives one "title: value" line per exchanged key.
		/// </summary>
		public object GetSummary()
		{
			m_Exchanged.Clear();
			m_IsSummary = true;
			DoDataExchange(false);
			m_IsSummary = false;

			string strSummary = string.Empty;
			foreach (DictionaryEntry pEntry in m_Exchanged)
			{
				string strValue = null;
				foreach (Control pControl in (ArrayList)pEntry.Value)
				{
					if (!(pControl is RadioButton) || ((RadioButton)pControl).Checked)
					{
						strValue = pControl.Text;
					}
				}
				if (strValue != null)
				{
					strSummary += String.Format("{0}: {1}{2}", m_TitleTbl.ContainsKey(pEntry.Key) ? m_TitleTbl[pEntry.Key] : pEntry.Key, strValue, Environment.NewLine);
				}
			}
			return (strSummary);
		}

		/// <summary>
		/// The editor's defaults come from the runtime driver, which is not here: this stand-in
		/// loads the stored settings into the panel again.
		/// </summary>
		public void SetDefaultValue(bool bDefault)
		{
			if (bDefault)
			{
				DoDataExchange(false);
			}
		}
	}

	/// <summary>
	/// The editor's serial port panel: each radio group in its own captioned box, then the speed
	/// list, the number fields and the default button.
	/// </summary>
	public class PortSIOControl : DriverControl
	{
		public PortSIOControl()
		{
			AddGroup("Interface", 0, "rdRS232c", "RS-232C", "rdRS422_2", "RS-422 2-wire", "rdRS422_4", "RS-422 4-wire");
			AddGroup("Data length", 1, "rdLength7", "7 bits", "rdLength8", "8 bits");
			AddGroup("Parity", 2, "rdParityNone", "None", "rdParityEven", "Even", "rdParityOdd", "Odd");
			AddGroup("Stop bits", 3, "rdStop1", "1 bit", "rdStop2", "2 bits");
			AddGroup("Flow control", 4, "rdFlowNone", "None", "rdFlowXONXOFF", "XON/XOFF", "rdFlowEr", "ER");

			ComboBox pCombo = new ComboBox();
			pCombo.Name = "cbSpeed";
			pCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			AddField("Speed (bps)", pCombo, 0);
			AddField("Timeout (s)", NewUpDown("udTimeout", 3), 1);
			AddField("Retry", NewUpDown("udRetry", 2), 2);
			AddField("Transmit wait", NewUpDown("udTxWait", 0), 3);
			AddField("Station", NewUpDown("udStation", 0), 4);

			Button pButton = new Button();
			pButton.Name = "bnDefault";
			pButton.Text = "Default";
			pButton.Click += delegate { SetDefaultValue(true); };
			Controls.Add(pButton);
		}

		private void AddGroup(string strCaption, int iRow, params string[] strRadios)
		{
			GroupBox pGroup = new GroupBox();
			pGroup.Text = strCaption;
			pGroup.SetBounds(4, 4 + iRow * 52, 330, 48);
			for (int idx = 0; idx < strRadios.Length; idx += 2)
			{
				RadioButton pRadio = new RadioButton();
				pRadio.Name = strRadios[idx];
				pRadio.Text = strRadios[idx + 1];
				pRadio.SetBounds(8 + idx * 54, 18, 104, 24);
				pGroup.Controls.Add(pRadio);
			}
			Controls.Add(pGroup);
		}

		private void AddField(string strLabel, Control pControl, int iRow)
		{
			Label pLabel = new Label();
			pLabel.Name = "lb" + pControl.Name.Substring(2);
			pLabel.Text = strLabel;
			pLabel.SetBounds(344, 10 + iRow * 30, 96, 24);
			pControl.SetBounds(444, 8 + iRow * 30, 96, 24);
			Controls.Add(pLabel);
			Controls.Add(pControl);
		}

		private NumericUpDown NewUpDown(string strName, decimal decValue)
		{
			NumericUpDown pUpDown = new NumericUpDown();
			pUpDown.Name = strName;
			pUpDown.Maximum = 999;
			pUpDown.Value = decValue;
			return (pUpDown);
		}
	}

	/// <summary>
	/// The editor's device panel, which is not rebuilt here.
	/// </summary>
	public class DeviceControl : DriverControl
	{
		public DeviceControl()
		{
			Label pLabel = new Label();
			pLabel.Text = "Device settings are edited in the editor itself, which this stand-in does not rebuild.";
			pLabel.Dock = DockStyle.Fill;
			Controls.Add(pLabel);
		}
	}
}
