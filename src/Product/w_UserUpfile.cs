/*
 * Maps rows of user-uploaded photos to MySelnotecDTO items and wraps them, with the given total,
 * in a PagedList. A null table gives an empty list that still carries that total.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Selnotec.PMethod;
using Selnotec.Services;
using Selnotec.Services.Products.ForSale.DTO;

namespace Selnotec.www.Rules.Product
{
    /// <summary>
    /// 用户上传的照片（买家秀）
    /// </summary>
    public class w_UserUpfile
    {
        /// <summary>
        /// 把一个款式的买家秀表转成列表
        /// </summary>
        /// <param name="table">买家秀（ID,UserID,UserName,Title,FileName,AddTime）</param>
        /// <param name="recordCount">该款式的买家秀总数</param>
        /// <returns>买家秀列表；ImageUrl 为上传日期目录加文件名，用户名隐去部分</returns>
        public PagedList<MySelnotecDTO> GetOneStyleMySelnotecList(DataTable table, int recordCount)
        {
            List<MySelnotecDTO> list = new List<MySelnotecDTO>();
            if (table != null)
            {
                foreach (DataRow row in table.Rows)
                {
                    MySelnotecDTO dto = new MySelnotecDTO();
                    dto.Id = Convert.ToInt32(row["ID"]);
                    // A NULL UserID becomes 0. ID has no such guard, so a NULL there throws.
                    dto.UserId = row["UserID"] == DBNull.Value ? 0 : Convert.ToInt32(row["UserID"]);
                    dto.UserName = Config.HideImportantStr(row["UserName"].ToString());
                    dto.Title = row["Title"].ToString();
                    dto.AddTime = DateTimeUtil.Parse(row["AddTime"].ToString());
                    // The folder part of the URL is derived from AddTime, so AddTime must be
                    // parsed before this line. A different AddTime points the URL at a different
                    // date folder.
                    dto.ImageUrl = Config.UserUpFileDateFolder(dto.AddTime) + row["FileName"].ToString();
                    list.Add(dto);
                }
            }
            // recordCount is passed as the total rather than list.Count, because the table holds
            // only one page.
            return new PagedList<MySelnotecDTO>(list, recordCount, 0);
        }
    }
}
