/*
 * Edits the node settings for the serial driver: a radio pair chooses between two PLC models, and
 * a text box holds a hexadecimal external memory address that is enabled only for the second
 * model. DoDataExchange moves the model and the address between the controls and the stored keys,
 * left-padding the address with zeros to the box's maximum length. KeyPress and TextChanged keep
 * the box to hex text no larger than UInt32.MaxValue, and strPreExtAddress holds the last accepted
 * text to fall back to.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;

using ComSystem.BaseClasses.EditDriver;
namespace ComSystem.Drivers.RENVAREX_SSIO
{
	public class MachineSIOControl : DriverControl
	{
		private System.Windows.Forms.Label lbWarning;
		private System.Windows.Forms.RadioButton rdS10mini;
		private System.Windows.Forms.RadioButton rdS10V;
		private System.Windows.Forms.Label lbPlcModel;
		private System.Windows.Forms.Button bnDefault;
		private System.Windows.Forms.Label lbExtMemAddress;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TextBox txtExtAddress;
		private string DefExtAddress = "ExtAddress";
        /// <summary>
        /// Last address text that passed the hex and range checks; rejected values are put back to
        /// this.
        /// </summary>
        private string strPreExtAddress = string.Empty;
		public MachineSIOControl()
		{
			InitializeComponent();

			// Titles are stored under the same keys that DoDataExchange exchanges.
			m_TitleTbl[String.Format("[node],{0}", "model")] = lbPlcModel.Text;
			m_TitleTbl[String.Format("[node],{0}", DefExtAddress)] = lbExtMemAddress.Text;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MachineSIOControl));
            this.lbWarning = new System.Windows.Forms.Label();
            this.rdS10mini = new System.Windows.Forms.RadioButton();
            this.rdS10V = new System.Windows.Forms.RadioButton();
            this.lbPlcModel = new System.Windows.Forms.Label();
            this.bnDefault = new System.Windows.Forms.Button();
            this.lbExtMemAddress = new System.Windows.Forms.Label();
            this.txtExtAddress = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // lbWarning
            // 
            resources.ApplyResources(this.lbWarning, "lbWarning");
            this.lbWarning.Name = "lbWarning";
            // 
            // rdS10mini
            // 
            resources.ApplyResources(this.rdS10mini, "rdS10mini");
            this.rdS10mini.Name = "rdS10mini";
            // 
            // rdS10V
            // 
            resources.ApplyResources(this.rdS10V, "rdS10V");
            this.rdS10V.Name = "rdS10V";
            this.rdS10V.CheckedChanged += new System.EventHandler(this.rdS10V_CheckedChanged);
            // 
            // lbPlcModel
            // 
            resources.ApplyResources(this.lbPlcModel, "lbPlcModel");
            this.lbPlcModel.Name = "lbPlcModel";
            // 
            // bnDefault
            // 
            resources.ApplyResources(this.bnDefault, "bnDefault");
            this.bnDefault.Name = "bnDefault";
            this.bnDefault.Click += new System.EventHandler(this.bnDefault_Click);
            // 
            // lbExtMemAddress
            // 
            resources.ApplyResources(this.lbExtMemAddress, "lbExtMemAddress");
            this.lbExtMemAddress.Name = "lbExtMemAddress";
            // 
            // txtExtAddress
            // 
            resources.ApplyResources(this.txtExtAddress, "txtExtAddress");
            this.txtExtAddress.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtExtAddress.Name = "txtExtAddress";
            this.txtExtAddress.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtExtAddress_KeyPress);
            this.txtExtAddress.TextChanged += new System.EventHandler(this.txtExtAddress_TextChanged);
            // 
            // MachineSIOControl
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.txtExtAddress);
            this.Controls.Add(this.lbWarning);
            this.Controls.Add(this.rdS10mini);
            this.Controls.Add(this.rdS10V);
            this.Controls.Add(this.lbPlcModel);
            this.Controls.Add(this.bnDefault);
            this.Controls.Add(this.lbExtMemAddress);
            this.Name = "MachineSIOControl";
            this.ResumeLayout(false);

		}
		#endregion

		public override uint DoDataExchange(bool bSave)
		{
			// Both radios share one key: rdS10V stands for "0" and rdS10mini for "1".
			DDX_Radio(bSave, rdS10V, String.Format("[node],{0}", "model"), (0).ToString());
			DDX_Radio(bSave, rdS10mini, String.Format("[node],{0}", "model"), (1).ToString());

			if (rdS10mini.Checked)
			{
				// On save, the text is padded before it is stored and remembered; with a maximum
				// length of 8, "FF" is saved as "000000FF".
				if (bSave)
				{
					int idx;
                    string strZeroPad = string.Empty;

					//転送する文字列の先頭に0を付ける
					for (idx = txtExtAddress.Text.Length; idx < txtExtAddress.MaxLength; idx++)
					{
						strZeroPad = strZeroPad + '0';
					}
					if (strZeroPad != String.Empty)
					{
						// Assigning Text fires txtExtAddress_TextChanged, which checks the padded
						// text and may update strPreExtAddress itself.
						txtExtAddress.Text = strZeroPad + txtExtAddress.Text;
					}

                    strPreExtAddress = txtExtAddress.Text;
				}

				DDX_Text(bSave, txtExtAddress, String.Format("[node],{0}", DefExtAddress));

				if (!bSave)
				{
					int idx;
                    string strZeroPad = string.Empty;

					for (idx = txtExtAddress.Text.Length; idx < txtExtAddress.MaxLength; idx++)
					{
						strZeroPad = strZeroPad + '0';
					}
					if (strZeroPad != String.Empty)
					{
						txtExtAddress.Text = strZeroPad + txtExtAddress.Text;
					}

                    try
                    {
                        // After loading, text that is not hex or is above UInt32.MaxValue, such as
                        // "100000000", is replaced by the last accepted text.
                        UInt64 ret = Convert.ToUInt64(txtExtAddress.Text, 16);
                        if (ret > UInt32.MaxValue)
                        {
                            txtExtAddress.Text = strPreExtAddress;
                        }
                    }
                    catch
                    {
                        txtExtAddress.Text = strPreExtAddress;
                    }
				}
			}
			else
			{
				//S10Vの時は、summaryには表示しない。
				if(!m_IsSummary)
				{
					// With the other model selected, the address is only loaded and never saved,
					// even when bSave is true, and the summary view skips it.
					DDX_Text(false, txtExtAddress, String.Format("[node],{0}", DefExtAddress));

					int idx;
                    string strZeroPad = string.Empty;
					for (idx = txtExtAddress.Text.Length; idx < txtExtAddress.MaxLength; idx++)
					{
						strZeroPad = strZeroPad + '0';
					}
					if (strZeroPad != String.Empty)
					{
						txtExtAddress.Text = strZeroPad + txtExtAddress.Text;
					}

                    try
                    {
                        UInt64 ret = Convert.ToUInt64(txtExtAddress.Text, 16);
                        if (ret > UInt32.MaxValue)
                        {
                            txtExtAddress.Text = strPreExtAddress;
                        }
                    }
                    catch
                    {
                        txtExtAddress.Text = strPreExtAddress;
                    }
				}
			}

			return (0);
		}

		private void bnDefault_Click(object sender, System.EventArgs e)
		{
			SetDefaultValue(true);
		}

		private void txtExtAddress_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			char ch = e.KeyChar;

			//0-9 A-F BackSpaceは入力できる
			if ((ch >= '0' && ch <= '9') ||
				(ch >= 'A' && ch <= 'F') ||
				(ch >= 'a' && ch <= 'f') ||
				ch == (char)Keys.Back)
			{
				return;
			}
			// Any other key is swallowed; lowercase a-f still get through, and
			// CharacterCasing.Upper turns them into uppercase.
			e.Handled = true;
		}

		private void txtExtAddress_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Every change is checked here, including pasted text that bypasses KeyPress:
				// "FFFFFFFF" is kept and remembered, while "100000000" is over the limit and is
				// restored to the previous text.
				UInt64 ret = Convert.ToUInt64(txtExtAddress.Text, 16);
				if (ret > UInt32.MaxValue)
				{
					txtExtAddress.Text = strPreExtAddress;
				}
				else
				{
					strPreExtAddress = txtExtAddress.Text;
				}
			}
			catch
			{
				/*0文字チェック*/
				if(txtExtAddress.Text.Trim().Length == 0){
					// Empty or whitespace text fails to parse; it is cleared and accepted as the
					// new fallback instead of being reverted.
					txtExtAddress.Text = "";
					strPreExtAddress = "";
					return;
				}
				else{
					txtExtAddress.Text = strPreExtAddress;
				}
			}
		}

		private void rdS10V_CheckedChanged(object sender, System.EventArgs e)
		{
			// Only this radio's event is wired, but it also fires when the radio is unchecked
			// because the other model was chosen, which re-enables the address.
			if(rdS10V.Checked)
			{
				lbExtMemAddress.Enabled = false;
				txtExtAddress.Enabled = false;
			}
			else
			{
				lbExtMemAddress.Enabled = true;
				txtExtAddress.Enabled = true;
			}
		}
	}
}
