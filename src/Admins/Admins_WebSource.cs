/*
 * Totals and counts rows of an order DataTable by reading each row's "Price" and "Status" columns.
 * Every method returns 0 for a null or empty table, and otherwise walks all rows in order. Status
 * values -1, -5 and -6 split the rows into three groups. The "Status" total and count skip all
 * three values, Status1 takes -1 and -5, and Status2 takes -6. Each row therefore falls into
 * exactly one of the three sums, and together they cover the plain total.
 */
using System;
using System.Data;

namespace Selnotec.www.Rules.Admins
{
    /// <summary>
    /// Admins 的摘要说明
    /// </summary>
    public  class Admins_WebSource
    {
        #region 统计订单的总金额
        public static double Admins_Order_Money(DataTable pp)
        {
            double b = 0 ;
            // A null or row-less table yields 0 rather than throwing.
            if (pp != null && pp.Rows.Count > 0)
            {
                for (int i = 0; i < pp.Rows.Count; i++)
                {
                    b += Convert.ToDouble(pp.Rows[i]["Price"]);
                }
            }
            return b;
        }
        /// <summary>
        /// 统计订单的有效总金额
        /// </summary>
        /// <param name="pp"></param>
        /// <returns></returns>
        public static double Admins_Order_Status_Money(DataTable pp)
        {
            double b = 0;
            if (pp != null && pp.Rows.Count > 0)
            {
                for (int i = 0; i < pp.Rows.Count; i++)
                {
                    // For rows with Status 2, -1 and -6 priced 10, 20 and 30, only the first
                    // passes, so the result is 10.
                    if (Convert.ToInt32(pp.Rows[i]["Status"]) != -1 && Convert.ToInt32(pp.Rows[i]["Status"]) != -6 && Convert.ToInt32(pp.Rows[i]["Status"]) != -5)
                    {
                        b += Convert.ToDouble(pp.Rows[i]["Price"]);
                    }
                }
            }
            return b;
        }
        public static double Admins_Order_Status1_Money(DataTable pp)
        {
            double b = 0;
            if (pp != null && pp.Rows.Count > 0)
            {
                for (int i = 0; i < pp.Rows.Count; i++)
                {
                    // Rows with Status -1 and -5 are summed together; -6 has its own method below.
                    if (Convert.ToInt32(pp.Rows[i]["Status"]) == -1 || Convert.ToInt32(pp.Rows[i]["Status"]) == -5)
                    {
                        b += Convert.ToDouble(pp.Rows[i]["Price"]);
                    }

                }
            }
            return b;
        }
        public static double Admins_Order_Status2_Money(DataTable pp)
        {
            double b = 0;
            if (pp != null && pp.Rows.Count > 0)
            {
                for (int i = 0; i < pp.Rows.Count; i++)
                {
                    // Only Status -6 counts here; every other status is ignored.
                    if (Convert.ToInt32(pp.Rows[i]["Status"]) == -6)
                    {
                        b += Convert.ToDouble(pp.Rows[i]["Price"]);
                    }

                }

            }
            return b;
        }
        /// <summary>
        /// 统计订单的有效记录数
        /// </summary>
        /// <param name="pp"></param>
        /// <returns></returns>
        public static int Admins_Order_Status_Sum(DataTable pp)
        {
            int n = 0;
            if (pp != null && pp.Rows.Count > 0)
            {
                for (int i = 0; i < pp.Rows.Count; i++)
                {
                    // Uses the same filter as Admins_Order_Status_Money, so this count matches the
                    // rows behind that total.
                    if (Convert.ToInt32(pp.Rows[i]["Status"]) != -1 && Convert.ToInt32(pp.Rows[i]["Status"]) != -6 && Convert.ToInt32(pp.Rows[i]["Status"]) != -5)
                    {
                        n++;
                    }
                   
                }
            }
            return n;
        }
        #endregion
    }
}
