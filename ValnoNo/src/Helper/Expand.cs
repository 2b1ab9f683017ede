/*
 * Shared WinForms helpers: loading an image from disk through memory, releasing a PictureBox
 * image, checking and reading items of a CheckedListBox bound to DataRowViews, appending to a
 * daily log file, parsing yyyyMMddHHmmss timestamps, and filling ComboBoxes from a DataTable
 * fetched through ReqHelper, with an optional placeholder row. FileHelper takes a user-picked file
 * of at most 1 MB, posts it to the server's upload address, and parses the JSON ReturnModel reply.
 * It keeps one attachment entry per type in a list the caller owns. The nested enums give fixed
 * numeric codes for business, invoice and customer states.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;
using ZXing.Common;
using ZXing;
using System.Drawing.Imaging;
using System.Drawing;
using System.Net;
using System.Management;
using System.IO;
using Newtonsoft.Json;

namespace ValnoNo.Helper
{
    /// <summary>
    /// A top-level static class, which is what lets FindControl and Cast below be called as
    /// extension methods, for example panel.FindControl("txtName").
    /// </summary>
    public static class Expand
    {
        /// <summary>
        /// 根据文件路径获取文件
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static Image GetFile(string path)
        {
            //根据文件路径，读取文件到内存
            MemoryStream ms = ReadFile(path);
            // ReadFile gives null only for a path that does not exist, and that case turns into a
            // null image here; other IO errors still throw.
            if (ms == null)
            {
                return null;
            }

            // GDI+ needs the source stream for the whole life of the image, so the MemoryStream is
            // left open. Because it holds a copy of the bytes, the file on disk is not locked
            // while the image is shown.
            return Image.FromStream(ms);
        }

        /// <summary>
        /// 根据文件路径将文件读取到内存
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static MemoryStream ReadFile(string path)
        {
            // A missing file gives null instead of an exception; access errors and similar
            // failures still propagate to the caller.
            if (!File.Exists(path))
            {
                return null;
            }

            // The file's bytes are copied into an array and the FileStream is closed by the using
            // block before returning, so the file is released as soon as this method ends.
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                //以字节流方式读取文件
                byte[] fileBytes = new byte[fs.Length];
                fs.Read(fileBytes, 0, fileBytes.Length);

                //内存流包装字节数组
                MemoryStream ms = new MemoryStream(fileBytes);
                // A MemoryStream built over a byte array starts at position 0, ready for
                // Image.FromStream; the caller owns it and it is not disposed here.
                return ms;
            }
        }

        /// <summary>
        /// 释放图片锁定
        /// </summary>
        /// <param name="pictureBox1"></param>
        public static void ReleasePictureBox(PictureBox pictureBox1)
        {
            // The control's reference is cleared first so it cannot paint an image that has
            // already been disposed; Dispose then frees the image's GDI+ resources.
            if (pictureBox1.Image != null)
            {
                Image pic = pictureBox1.Image;
                pictureBox1.Image = null;
                pic.Dispose();
            }
        }

        /// <summary>
        /// 设置控套是否选中
        /// </summary>
        /// <param name="cblItems"></param>
        /// <param name="valueList">关键值</param>
        /// <param name="fieldName">关键值字段</param>
        public static void SetCheck(CheckedListBox cblItems, string valueList, string fieldName)
        {
            // valueList is a comma-separated list of keys such as "3,7", and each piece is
            // compared verbatim, so "3, 7" would look for " 7". Every key is checked against every
            // item, and a null valueList throws.
            string[] clArr = valueList.Split(',');
            foreach (var cl in clArr)
            {
                for (int i = 0; i < cblItems.Items.Count; i++)
                {
                    // Items must be DataRowView, which is the case when the list is bound to a
                    // DataTable or DataView; any other item type throws InvalidCastException.
                    DataRowView dr = (DataRowView)cblItems.Items[i];

                    string val = dr[fieldName].ToString();
                    if (val == cl)
                    {
                        // Matches are only ever checked, never unchecked, so items checked earlier
                        // stay checked. SelectedItem ends on the match found last, in key order
                        // and then item order.
                        cblItems.SetItemChecked(i, true);
                        cblItems.SelectedItem = cblItems.Items[i];
                    }
                }
            }
        }

        /// <summary>
        /// 获取列表单选按钮值
        /// </summary>
        /// <param name="chkList"></param>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        public static string GetChkVal(CheckedListBox chkList, string fieldName)
        {
            string result = "";
            try
            {
                // Reads the highlighted SelectedItem, not the checked items. A null selection, a
                // bad cast or a missing fieldName all give "".
                DataRowView dr = (DataRowView)chkList.SelectedItem;
                if (dr != null)
                {
                    result = dr[fieldName].ToString();
                }
            }
            catch
            {
                result = "";
            }

            return result;
        }

        /// <summary>
        /// 写日志
        /// </summary>
        public static void WriteLog(string str, string method = "", bool blog = false)
        {
            // Writes only when the global Program.IsLog switch is on, or when the caller forces
            // this one entry with blog = true.
            if (Program.IsLog || blog)
            {
                if (!Directory.Exists(Application.StartupPath + "\\Log")) //如果日志目录不存在就创建
                {
                    Directory.CreateDirectory(Application.StartupPath + "\\Log");
                }
                // One file per day, named from the current date in yyyyMMdd form, in a Log folder
                // beside the executable; the true argument opens it in append mode.
                using (StreamWriter sw = new StreamWriter(Application.StartupPath + "\\Log\\" + DateTime.Now.ToString("yyyyMMdd") + ".log", true))
                {
                    // Each entry is a timestamp, an optional ===method=== header, the message, a
                    // blank line and a dashed separator.
                    sw.WriteLine(DateTime.Now.ToString());
                    if (method != "")
                    {
                        sw.WriteLine("=======" + method + "==========");
                    }
                    sw.WriteLine(str);
                    sw.WriteLine("");
                    sw.WriteLine("---------------------------------------------------------");
                    sw.Close();
                }
            }
        }

        /// <summary>
        /// 检查CFCA备案号工具
        /// </summary>
        /// <returns></returns>
        public static bool CheckCFCA()
        {
            bool isComm = false;
            try
            {

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            return isComm;
        }

        /// <summary>
        /// 格式化日期
        /// </summary>
        public static string GetDateFormat(string str)
        {
            // Turns a 14-digit stamp in yyyyMMddHHmmss form into yyyy-MM-dd HH:mm:ss. Any other
            // shape throws FormatException, which is not caught here.
            return DateTime.ParseExact(str, "yyyyMMddHHmmss", System.Globalization.CultureInfo.CurrentCulture).ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>
        /// 有效期限
        /// </summary>
        public static int GetPeriod(string NotBefore, string NotAfter)
        {
            // Both stamps must be exact yyyyMMddHHmmss text; a malformed one throws
            // FormatException to the caller.
            DateTime dtBefore = DateTime.ParseExact(NotBefore, "yyyyMMddHHmmss", System.Globalization.CultureInfo.CurrentCulture);
            DateTime dtAfter = DateTime.ParseExact(NotAfter, "yyyyMMddHHmmss", System.Globalization.CultureInfo.CurrentCulture);
            // Counts month boundaries only, ignoring days and times. For example, year 1 month 11
            // to year 2 month 2 gives 12 + (2 - 11) = 3, and the last day of a month to the first
            // day of the next gives 1.
            int iMonths = (dtAfter.Year - dtBefore.Year) * 12 + (dtAfter.Month - dtBefore.Month);
            return iMonths;
        }

        /// <summary>
        /// 绑定下拉框
        /// </summary>
        /// <returns></returns>
        public static void BindDrop(ComboBox combo, string url, string param, int selectedIndex, bool isSelect = true)
        {
            string errMsg = "";
            // Failures come back through errMsg. The message is shown but the code goes on, so a
            // null or empty table still ends in the "no data" branch below.
            DataTable dt = ReqHelper.GetDataTableRequest(url, param, ref errMsg);
            if (!string.IsNullOrEmpty(errMsg))
            {
                MessageBox.Show(errMsg);
            }
            if (dt != null && dt.Rows.Count > 0)
            {
                if (isSelect)
                {
                    // ItemArray fills columns by position and throws if the table has fewer than
                    // three columns. The label lands in the third column and only shows if that
                    // column is XMNAME. The placeholder sits at index 0, so every real row moves
                    // down by one.
                    DataRow dr = dt.NewRow();
                    dr.ItemArray = new object[] { "", "", "--请选择--" };
                    dt.Rows.InsertAt(dr, 0);//添加一个"请选择..."的行
                }
                combo.DataSource = dt;
                combo.DisplayMember = "XMNAME";
                combo.ValueMember = "XMID";
                // When isSelect is true, selectedIndex counts the placeholder, so 0 selects
                // "--请选择--" and 1 the first real row. An index past the last row throws
                // ArgumentOutOfRangeException.
                combo.SelectedIndex = selectedIndex;
            }
            else
            {
                MessageBox.Show("未获取到数据!");
            }
        }

        /// <summary>
        /// 绑定下拉框
        /// </summary>
        /// <returns></returns>
        public static void BindDrop(ComboBox combo, string url, string param, int selectedIndex, bool isSelect, ref DataTable dt)
        {
            string errMsg = "";
            // Same as the overload above, but the fetched table, including any inserted
            // placeholder row, is handed back through dt so the caller can read other columns of
            // the chosen row. dt is whatever the request returned, possibly null.
            dt = ReqHelper.GetDataTableRequest(url, param, ref errMsg);
            if (!string.IsNullOrEmpty(errMsg))
            {
                MessageBox.Show(errMsg);
            }
            if (dt != null && dt.Rows.Count > 0)
            {
                if (isSelect)
                {
                    DataRow dr = dt.NewRow();
                    dr.ItemArray = new object[] { "", "", "--请选择--" };
                    dt.Rows.InsertAt(dr, 0);//添加一个"请选择..."的行
                }
                combo.DataSource = dt;
                combo.DisplayMember = "XMNAME";
                combo.ValueMember = "XMID";
                combo.SelectedIndex = selectedIndex;
            }
            else
            {
                MessageBox.Show("未获取到数据!");
            }
        }

        /// <summary>
        /// 绑定印章
        /// </summary>
        /// <returns></returns>
        public static void BindSealDrop(ComboBox combo, string url, string param, int selectedIndex, bool isSelect, ref DataTable dt)
        {
            string errMsg = "";
            // The table is returned through dt, as in the BindDrop overload above, so the caller
            // can look up the chosen seal row.
            dt = ReqHelper.GetDataTableRequest(url, param, ref errMsg);
            if (!string.IsNullOrEmpty(errMsg))
            {
                MessageBox.Show(errMsg);
            }
            if (dt != null && dt.Rows.Count > 0)
            {
                if (isSelect)
                {
                    DataRow dr = dt.NewRow();
                    // The label fills only the first column, and XSPROJECT is both the text and
                    // the value. The label shows only when XSPROJECT is the first column, and
                    // selecting the placeholder then yields the label text as its value, not "".
                    dr.ItemArray = new object[] { "--请选择--" };
                    dt.Rows.InsertAt(dr, 0);//添加一个"请选择..."的行
                }
                combo.DataSource = dt;
                combo.DisplayMember = "XSPROJECT";
                combo.ValueMember = "XSPROJECT";
                combo.SelectedIndex = selectedIndex;
            }
            else
            {
                MessageBox.Show("未获取到数据!");
            }
        }

        /// <summary>
        /// 绑定下拉框
        /// </summary>
        /// <returns></returns>
        public static void BindDropBase(string datatype, ComboBox combo, int selectedIndex, bool isSelect = true)
        {
            string errMsg = "";
            // Base-data lists always come from App/GetBaseListXc under Program.baseCUrl, with
            // datatype as the only parameter; the reply must have DATACODE and DATANAME columns.
            string url = Program.baseCUrl + "App/GetBaseListXc";
            string param = "datatype=" + datatype;
            DataTable dt = ReqHelper.GetDataTableRequest(url, param, ref errMsg);
            if (!string.IsNullOrEmpty(errMsg))
            {
                MessageBox.Show(errMsg);
            }
            // An empty result is treated as no data.
            if (dt != null && dt.Rows.Count > 0)
            {
                if (isSelect)
                {
                    DataRow dr = dt.NewRow();
                    // Two values: an empty first column and the label in the second. This shows as
                    // intended when the table's first two columns are the code and then the name.
                    dr.ItemArray = new object[] { "", "--请选择--" };
                    dt.Rows.InsertAt(dr, 0);//添加一个"请选择..."的行
                }
                combo.DataSource = dt;
                combo.DisplayMember = "DATANAME";
                combo.ValueMember = "DATACODE";
                combo.SelectedIndex = selectedIndex;
            }
            else
            {
                MessageBox.Show("未获取到数据!");
            }
        }

        /// <summary>
        /// 查找控件
        /// </summary>
        /// <param name="parentControl"></param>
        /// <param name="findCtrlName"></param>
        /// <returns></returns>
        public static Control FindControl(this Control parentControl, string findCtrlName)
        {
            // Searches only the direct children of parentControl, not controls inside nested
            // panels. Name matching is exact and case-sensitive, and the first match wins. It
            // returns null for an empty name, a null parent or no match.
            Control ctrl = null;
            if (!string.IsNullOrEmpty(findCtrlName))
            {
                if (parentControl != null)
                {
                    foreach (Control item in parentControl.Controls)
                    {
                        if (item.Name.Equals(findCtrlName))
                        {
                            ctrl = item;
                            break;
                        }
                    }
                }
            }
            return ctrl;
        }

        /// <summary>
        /// A checked cast. It returns the control typed as T with result true, or default(T), which
        /// is null, with result false when control is null or is not a T. For example,
        /// ctrl.Cast&lt;TextBox&gt;(out ok).
        /// </summary>
        public static T Cast<T>(this Control control, out bool result) where T : Control
        {
            result = false;
            T element = default(T);
            if (control != null)
            {
                if (control is T)
                {
                    try
                    {
                        element = control as T;
                        result = true;
                    }
                    catch (Exception)
                    {
                        result = false;
                    }
                }
            }

            return element;
        }

        /// <summary>
        /// 签章业务状态
        /// </summary>
        public enum ywsealstateenum
        {
            /// <summary>
            /// Codes are explicit and not consecutive; casting any other int still yields a value
            /// of this enum, just one with no name.
            /// </summary>
            业务完成 = 4,
            业务提交成功 = 30
        }

        /// <summary>
        /// 发票开具方
        /// </summary>
        public enum fpenum
        {
            /// <summary>
            /// Only codes 1 and 3 have names; 2 is not defined here.
            /// </summary>
            客户云盾主开 = 1,
            销售方主开 = 3
        }

        /// <summary>
        /// 客户类型
        /// </summary>
        public enum custypeenum
        {
            法人 = 1
        }

        /// <summary>
        /// 业务状态
        /// </summary>
        public enum ywstateenum
        {
            正常进行 = 4
        }

        /// <summary>
        /// 业务支付状态
        /// </summary>
        public enum ywpaystateenum
        {
            免费 = 1
        }
    }

    /// <summary>
    /// 返回对象
    /// </summary>
    public class ReturnModel
    {
        /// <summary>
        /// 返回信息
        /// </summary>
        public string message { get; set; }

        /// <summary>
        /// 异常编码
        /// </summary>
        public string code { get; set; }

        /// <summary>
        /// 返回数据
        /// </summary>
        public object data { get; set; }
    }

    /// <summary>
    /// File-upload helper used from forms; its single method drives the dialog, the upload and the
    /// label and button state.
    /// </summary>
    public static class FileHelper
    {
        /// <summary>
        /// 选择文件并上传
        /// </summary>
        /// <param name="title"></param>
        /// <param name="ywid"></param>
        /// <param name="lx"></param>
        /// <param name="label"></param>
        /// <param name="button"></param>
        /// <param name="lisFj"></param>
        public static void SelectFile(string title, string ywid, string lx, Label label, Button button, ref List<Hashtable> lisFj)
        {
            // The try covers the dialog, the upload and the JSON parsing; any exception is shown
            // as a message box.
            try
            {
                Hashtable jhFile = new Hashtable();

                OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.Title = "选择" + title;
                if (DialogResult.OK == openFileDialog.ShowDialog())
                {
                    FileInfo fileInfo = new FileInfo(openFileDialog.FileName);
                    // 1048576 = 1024 × 1024 bytes. A file of exactly that size passes, and one
                    // byte more is refused before any UI change or upload.
                    if (fileInfo.Length > 1048576)
                    {
                        MessageBox.Show("文件大小不能超过1M！");
                        return;
                    }
                    // The button stays disabled during the upload so no second pick can start;
                    // each exit path that follows re-enables it.
                    label.Text = "上传中。。";
                    button.Enabled = false;

                    //如果文件已经存在，则删除
                    if (lisFj != null && lisFj.Count > 0)
                    {
                        foreach (var fjFile in lisFj)
                        {
                            // Entries are matched on their "filetype" value against lx, and only
                            // the first match is removed. The break also avoids enumerating the
                            // list after it has been changed.
                            if (fjFile["filetype"].ToString() == lx)
                            {
                                lisFj.Remove(fjFile);
                                break;
                            }
                        }
                    }

                    //上传附件
                    string url = Program.baseCUrl + "FJ/UpLoadFile?name=" + title + "&ywid=" + ywid + "&lx=" + lx;

                    byte[] responseData;
                    using (WebClient webClient = new WebClient())
                        responseData = webClient.UploadFile(url, "POST", openFileDialog.FileName);
                    string resText = System.Text.Encoding.UTF8.GetString(responseData);
                    ReturnModel resModel = JsonConvert.DeserializeObject<ReturnModel>(resText);
                    // Code "0" means success. data then holds a JSON object that becomes the new
                    // entry, and its "filetype" key is what later calls match against lx to
                    // replace it.
                    if (resModel.code == "0")
                    {
                        jhFile = JsonConvert.DeserializeObject<Hashtable>(resModel.data.ToString());
                        //添加附件
                        lisFj.Add(jhFile);

                        // The label shows only the file name after the last backslash, while Tag
                        // keeps the full path for later use.
                        label.Text = openFileDialog.FileName.Substring(openFileDialog.FileName.LastIndexOf("\\") + 1);
                        label.Tag = openFileDialog.FileName;

                        button.Enabled = true;
                    }
                    else
                    {
                        MessageBox.Show(resModel.message);
                        // Nothing of this type is attached now; the user may pick again.
                        label.Text = "";
                        button.Enabled = true;
                        return;
                    }
                }
            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message);
                // A failed upload: nothing of this type is attached now; the user may pick again.
                if (!button.Enabled)
                {
                    label.Text = "";
                    button.Enabled = true;
                }
            } 
        }
    }
}
