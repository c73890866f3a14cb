/*
 * Adapts the shared serial port editor to this driver. It narrows the baud rate list, hides the
 * station fields, moves the default button, and binds the interface, framing, flow control,
 * timeout, retry and transmit-wait controls to "[sio]" keys. Each numeric field is checked before
 * it is exchanged. The last value that got through is kept in a field, so rejected input can be
 * rolled back to it.
 */
using System;

namespace ComSystem.Drivers.RENVAREX_SSIO
{

    public class PortSIOControl : ComSystem.BaseClasses.EditDriver.PortSIOControl
    {
        /// <summary>
        /// Rollback values for the three numeric fields: transmit wait starts at 0, timeout at 3
        /// and retry at 2, until an exchange replaces them.
        /// </summary>
        private decimal decTxWaitOldVal;
        private System.ComponentModel.IContainer components;
		private decimal decTimeoutOldVal = 3;
		private decimal decRetryOldVal = 2;

        public PortSIOControl()
        {
            InitializeComponent();

            System.Windows.Forms.ComboBox pobjCombobox = (System.Windows.Forms.ComboBox)base.ControlGet("cbSpeed");
            pobjCombobox.Items.Clear();

            // Seven rates are listed, matching in count and order the seven codes that
            // DoDataExchange passes for the speed key.
            pobjCombobox.Items.AddRange(new object[] { "2400", "4800", "9600", "19200", "38400", "57600", "115200" });
            this.ControlShow("lbStation", false);
            this.ControlShow("udStation", false);
            /*ボタンサイズとの関係で、以下で移動*/
            System.Windows.Forms.Button pobjButton = (System.Windows.Forms.Button)base.ControlGet("bnDefault");
            // Pins the button to the bottom-right corner: a 400x300 control with a 75x23 button
            // places it at (325, 277).
            pobjButton.Location = new System.Drawing.Point(this.Size.Width - pobjButton.Size.Width, this.Size.Height - pobjButton.Size.Height);

        }

        #region

        /// <summary> 
        /// 使用されているリソースをすべてクリーンアップします。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。
        /// このメソッドの内容をコード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PortSIOControl));
            resources.ApplyResources(this, "$this");
            this.Name = "PortSIOControl";
        }

        public override uint DoDataExchange(bool bSave)
        {
            /*パネラインタフェース*/
            DDX_Radio(bSave, "rdRS232c", String.Format("[sio],{0}", "siotype"), (1).ToString());
            DDX_Radio(bSave, "rdRS422_2", String.Format("[sio],{0}", "siotype"), (2).ToString());
            DDX_Radio(bSave, "rdRS422_4", String.Format("[sio],{0}", "siotype"), (4).ToString());
            
            /*接続設定*/
            DDX_Combo(bSave, "cbSpeed", String.Format("[sio],{0}", "speed"),
           "0024", "0048", "0096", "0192", "0384", "0576", "1152");

            // Each group of radio buttons shares one key, with a distinct value for each button.
            DDX_Radio(bSave, "rdLength7", String.Format("[sio],{0}", "length"), (1).ToString());
            DDX_Radio(bSave, "rdLength8", String.Format("[sio],{0}", "length"), (2).ToString());
            DDX_Radio(bSave, "rdParityNone", String.Format("[sio],{0}", "parity"), (1).ToString());
            DDX_Radio(bSave, "rdParityEven", String.Format("[sio],{0}", "parity"), (2).ToString());
            DDX_Radio(bSave, "rdParityOdd", String.Format("[sio],{0}", "parity"), (4).ToString());
            DDX_Radio(bSave, "rdStop1", String.Format("[sio],{0}", "stop"), (1).ToString());
            DDX_Radio(bSave, "rdStop2", String.Format("[sio],{0}", "stop"), (2).ToString());

            DDX_Radio(bSave, "rdFlowNone", String.Format("[sio],{0}", "flow"), (1).ToString());
            DDX_Radio(bSave, "rdFlowXONXOFF", String.Format("[sio],{0}", "flow"), (2).ToString());
            DDX_Radio(bSave, "rdFlowEr", String.Format("[sio],{0}", "flow"), (4).ToString());

            System.Windows.Forms.NumericUpDown pobjUDTimeout = (System.Windows.Forms.NumericUpDown)base.ControlGet("udTimeout");

            // Four or more characters, empty text or text that is not an unsigned number go back
            // to the last accepted value.
            UInt32 dwVal;
            if (pobjUDTimeout.Text.Length < 4 && UInt32.TryParse(pobjUDTimeout.Text, out dwVal))
            {
                // Parsed values are range-checked only when saving: timeout must be 1 to 127, so
                // "200" reverts to decTimeoutOldVal.
                if (bSave && (dwVal < 1 || 127 < dwVal))
                {
                    pobjUDTimeout.Text = decTimeoutOldVal.ToString();
                    // Text and Value are both reset before DDX_Text, so the exchange works on the
                    // restored number.
                    pobjUDTimeout.Value = decTimeoutOldVal;
                }
            }
            else
            {
                pobjUDTimeout.Text = decTimeoutOldVal.ToString();
                pobjUDTimeout.Value = decTimeoutOldVal;
            }

            DDX_Text(bSave, pobjUDTimeout, String.Format("[sio],{0}", "timeout"));
            // Whatever value was just exchanged, whether loaded or saved, becomes the fallback for
            // the next call.
            decTimeoutOldVal = pobjUDTimeout.Value;

            System.Windows.Forms.NumericUpDown pobjUDRetry = (System.Windows.Forms.NumericUpDown)base.ControlGet("udRetry");

            if (pobjUDRetry.Text.Length < 4 && UInt32.TryParse(pobjUDRetry.Text, out dwVal))
            {
                // Retry and transmit wait accept 0 to 255 on save; text of four or more
                // characters, such as "1000", reverts even on load.
                if (bSave && (dwVal < 0 || 255 < dwVal))
                {
                    pobjUDRetry.Text = decRetryOldVal.ToString();
                    pobjUDRetry.Value = decRetryOldVal;
                }
            }
            else
            {
                pobjUDRetry.Text = decRetryOldVal.ToString();
                pobjUDRetry.Value = decRetryOldVal;
            }
            DDX_Text(bSave, pobjUDRetry, String.Format("[sio],{0}", "retry"));
            decRetryOldVal = pobjUDRetry.Value;

            System.Windows.Forms.NumericUpDown pobjUDTxWait = (System.Windows.Forms.NumericUpDown)base.ControlGet("udTxWait");

            if (pobjUDTxWait.Text.Length < 4 && UInt32.TryParse(pobjUDTxWait.Text, out dwVal))
            {
                if (bSave && (dwVal < 0 || 255 < dwVal))
                {
                    pobjUDTxWait.Text = decTxWaitOldVal.ToString();
                    pobjUDTxWait.Value = decTxWaitOldVal;
                }
            }
            else
            {
                pobjUDTxWait.Text = decTxWaitOldVal.ToString();
                pobjUDTxWait.Value = decTxWaitOldVal;
            }
            DDX_Text(bSave, pobjUDTxWait, String.Format("[sio],{0}", "txwait"));
            decTxWaitOldVal = pobjUDTxWait.Value;

            // The result is 0 even when a field was rolled back.
            return (0);
        }
        #endregion
    }

}
