/*
 * Tests the settings dialog by setting its private controls and invoking its private cmdOk_Click
 * handler, then reading back what was saved through a new MdmReg. Each test writes fresh settings
 * with Env.Conf first, and open() fills the modem list from the definition XML with DR202C chosen,
 * which the first test expects to be saved.
 */
using System;
using System.Data;
using System.Windows.Forms;
using MODEMMON;
using Xunit;

namespace MODEMMN.Tests
{
	// 設定画面：保存と読み戻し、入力チェック
	public class ConfigTests
	{
		private static frmConfig open()
		{
			frmConfig frm = new frmConfig(false, false, false);
			DataSet ds = new DataSet();
			MdmXml mxml = new MdmXml();
			Assert.True(mxml.ldXML(ds));
			DataView dv = new DataView(ds.Tables[0]);
			dv.Sort = "ModemName";
			Assert.True(mxml.mkModemList(frm.cmbModem, dv, "DR202C"));
			return frm;
		}

		[Fact]
		public void OkSavesSettingsWithEncryptedPassword()
		{
			Env.Conf();
			using (frmConfig frm = open()) {
				((TextBox)Env.Get(frm, "txtPasswd")).Text = "新しい pass";
				((NumericUpDown)Env.Get(frm, "spnIVal")).Value = 30;
				((CheckBox)Env.Get(frm, "ckRepStart")).Checked = true;
				((DateTimePicker)Env.Get(frm, "dtpRepStart")).Value = new DateTime(2026, 12, 11);
				Env.Call(frm, "cmdOk_Click", null, EventArgs.Empty);
				Assert.Equal(DialogResult.OK, frm.DialogResult);
			}
			string xml = System.IO.File.ReadAllText(System.IO.Path.Combine(Env.Dir, "modemenv.xml"));
			// The typed password must be absent from modemenv.xml yet come back unchanged from
			// MdmReg, so it is written in another form and restored on load.
			Assert.DoesNotContain("新しい pass", xml);

			MdmReg reg = new MdmReg();
			Assert.Equal("新しい pass", reg.passwd);
			Assert.Equal(30, reg.interval);
			Assert.Equal("DR202C", reg.modemName);
			Assert.Equal(new DateTime(2026, 12, 11), reg.reps);
			Assert.StartsWith("http://127.0.0.1:", reg.url);
		}

		[Fact]
		public void FixedCounterMaximumSurvivesTheDialog()
		{
			// With pcauto at 1, the counter maximum of 40 must come through the dialog's OK
			// unchanged.
			Env.Conf(r => { r.pcauto = 1; r.pcmax = 40; });
			using (frmConfig frm = open())
				Env.Call(frm, "cmdOk_Click", null, EventArgs.Empty);
			Assert.Equal(40, new MdmReg().pcmax);
		}

		[Fact]
		public void MissingUrlOrStartAfterEndIsRefused()
		{
			Env.Conf();
			Env.CloseBoxes();
			using (frmConfig frm = open()) {
				((TextBox)Env.Get(frm, "txtURL")).Text = "";
				// An empty URL must be refused with an 入力エラー box.
				Env.Call(frm, "cmdOk_Click", null, EventArgs.Empty);
				((TextBox)Env.Get(frm, "txtURL")).Text = "http://127.0.0.1:1/";
				((CheckBox)Env.Get(frm, "ckRepStart")).Checked = true;
				((CheckBox)Env.Get(frm, "ckRepEnd")).Checked = true;
				((DateTimePicker)Env.Get(frm, "dtpRepStart")).Value = new DateTime(2026, 12, 12);
				((DateTimePicker)Env.Get(frm, "dtpRepEnd")).Value = new DateTime(2026, 12, 11);
				// With the URL filled in again, a start date after the end date must also be
				// refused, which gives the second box.
				Env.Call(frm, "cmdOk_Click", null, EventArgs.Empty);
				Assert.NotEqual(DialogResult.OK, frm.DialogResult);
			}
			Assert.Equal(new[] { "入力エラー", "入力エラー" }, Env.Boxes);
			// Neither refused OK saved anything, so the URL written by Env.Conf, with its port, is
			// still there.
			Assert.StartsWith("http://127.0.0.1:" + Env.Port, new MdmReg().url);
		}
	}
}
