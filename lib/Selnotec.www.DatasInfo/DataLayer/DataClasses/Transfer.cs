/*
 * Holds one delivery method. The DataRow constructor fills all three fields via DbValue.Get, so a
 * missing or NULL IsEnable reads as false.
 */
using System.Data;

namespace Selnotec.www.DatasInfo.DataLayer.DataClasses
{
    /// <summary>
    /// 表 Transfer 的一行：配送方式
    /// </summary>
    public class Transfer
    {
        public int TransferID { get; set; }
        /// <summary>
        /// 配送方式名称
        /// </summary>
        public string Transferway { get; set; }
        public bool IsEnable { get; set; }

        public Transfer()
        {
        }

        public Transfer(DataRow row)
        {
            TransferID = DbValue.Get<int>(row, "TransferID");
            Transferway = DbValue.Get<string>(row, "Transferway");
            IsEnable = DbValue.Get<bool>(row, "IsEnable");
        }
    }
}
