/*
 * Fetches one type of base data from the server as a DataTable and binds it to a checked list box.
 * It checks and selects one row by index. The caller's ItemCheck handler is attached last, so that
 * initial check does not raise it.
 */
using System.Data;
using System.Windows.Forms;

namespace ValnoNo.Helper
{
    /// <summary>
    /// 基础数据绑定
    /// </summary>
    public static class BaseData
    {
        /// <summary>
        /// 绑定单选列表，项为 DataRowView（显示 DATANAME，值 DATACODE）
        /// </summary>
        public static void BindBaseChkList(CheckedListBox chkList, string datatype, int selectedIndex, ItemCheckEventHandler itemCheck)
        {
            string errMsg = "";
            DataTable dt = ReqHelper.GetDataTableRequest(Program.baseCUrl + "App/GetBaseListXc", "datatype=" + datatype, ref errMsg);
            if (!string.IsNullOrEmpty(errMsg))
            {
                MessageBox.Show(errMsg);
            }
            // The row count must exceed selectedIndex because SetItemChecked and SelectedIndex
            // need an existing item. With 3 rows, index 2 binds; index 3 shows the message.
            if (dt != null && dt.Rows.Count > selectedIndex)
            {
                chkList.DataSource = dt;
                chkList.DisplayMember = "DATANAME";
                chkList.ValueMember = "DATACODE";
                chkList.SetItemChecked(selectedIndex, true);
                chkList.SelectedIndex = selectedIndex;
            }
            else
            {
                MessageBox.Show("未获取到数据!");
            }
            // Runs on both branches, so the handler is attached even when nothing was bound.
            chkList.ItemCheck += itemCheck;
        }
    }
}
