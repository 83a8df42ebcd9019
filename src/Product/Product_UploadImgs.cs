/*
 * Keeps a product's photo records and files in step: counting main photos, deleting a photo's
 * files and row, setting its main flag, note and sort order, and reading the photo set. Every
 * method is static and independent; some pass WHERE and SET strings to the w_ProductPhotos data
 * layer, others run a SqlCommand through SqlConn.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Configuration;

using Selnotec.PMethod;
using Selnotec.PMethod.IOOper;
using Selnotec.PMethod.Images;
using Selnotec.PMethod.Sql;
using Selnotec.www.DatasInfo.DataLayer.DataClasses;
using Selnotec.www.DatasInfo.DataLayer.DBOper;
using Selnotec.www.Rules.Struct.Product;

namespace Selnotec.www.Rules.Product
{
	public class Product_UploadImgs
	{
		/// <summary>
		/// 判断商品标准图是否存在
		/// </summary>
		/// <param name="ProductCode">商品编码</param>
		/// <returns></returns>
		public static bool StandardPhotoExist(string ProductCode)
		{
			SqlCommand com=new SqlCommand();
			// COUNT always returns one row, so Rows[0][0] exists even when nothing matches; rows
			// whose PhotoPath is NULL are not counted.
			com.CommandText="SELECT COUNT(PhotoPath) FROM w_ProductPhotos WHERE IsMain=1 AND ProductCode=@ProductCode";
			SqlParameter _ProductCode=com.Parameters.Add("@ProductCode",System.Data.SqlDbType.NVarChar,20);
			_ProductCode.Value=ProductCode;

			SqlConn sqlcon=new SqlConn();

			DataTable dt=sqlcon.sqlExecute(com);

			int _Cnt=0;
			_Cnt=System.Convert.ToInt32(dt.Rows[0][0].ToString());
			
			// Only a count of exactly two gives true; zero, one or three all give false.
			if(_Cnt==2)
				return true;
			else
			return false;
		}

		/// <summary>
		/// 删除图片
		/// </summary>
		/// <param name="PhotoID">商品图片lsID</param>
		/// <returns></returns>
		public static string Delete_Photos(int PhotoID)
		{
			string strWhere="PhotoID="+PhotoID;
			DataTable dt=Selnotec.www.DatasInfo.DataLayer.DBOper.w_ProductPhotos.Select(strWhere);
			if(dt!=null && dt.Rows.Count>0)
			{
				// The row is read first because its ProductCode picks the folders and its
				// PhotoPath names the file. That file is removed from the first three PhotoFolders
				// entries before the row itself is deleted.
				Selnotec.www.DatasInfo.DataLayer.DataClasses.w_ProductPhotos objw_ProductPhotos=new Selnotec.www.DatasInfo.DataLayer.DataClasses.w_ProductPhotos(dt.Rows[0]);
				//路径
				PhotoFolders _phs=new PhotoFolders(objw_ProductPhotos.ProductCode);
				//删除物理文件
				FileOper.DeleteFile(_phs.sis[0].SaveFolder,objw_ProductPhotos.PhotoPath);
				FileOper.DeleteFile(_phs.sis[1].SaveFolder,objw_ProductPhotos.PhotoPath);
				FileOper.DeleteFile(_phs.sis[2].SaveFolder,objw_ProductPhotos.PhotoPath);

				//删除数据库的记录
				Selnotec.www.DatasInfo.DataLayer.DBOper.w_ProductPhotos.Delete(strWhere);
				
				// Returns the photo folder with the ImgServer_Show prefix replaced by "/", plus
				// the file name. A missing setting makes the ToString call throw.
				return Config.getMorePhotoFolder(objw_ProductPhotos.ProductCode).Replace(System.Configuration.ConfigurationManager.AppSettings["ImgServer_Show"].ToString(),"/")+objw_ProductPhotos.PhotoPath;
			}
			else
			{
				// No row for the ID: nothing is deleted and an empty string is returned.
				return string.Empty;
			}
		}

		/// <summary>
		/// 修改图片是否为Main
		/// </summary>
		/// <param name="PhotoID">商品图片lsID</param>
		/// <param name="isMain">是否为Main则添加为true ，否则为false</param>
		/// <returns></returns>
		public static void Update_Photos_Main(int PhotoID,bool isMain)
		{
			string strWhere="PhotoID="+PhotoID.ToString();
			string strUpRow="";
			if (isMain)
			{
				strUpRow="IsMain=1";
			}
			else
			{
				strUpRow="IsMain=0";
			}
				
			// Only the row with this PhotoID is named in the filter.
			Selnotec.www.DatasInfo.DataLayer.DBOper.w_ProductPhotos.Update_Row(strUpRow,strWhere,true);
		}

		/// <summary>
		/// 修改图片注释
		/// </summary>
		/// <param name="PhotoID">商品图片lsID</param>
		/// <param name="PhotoNote">图片注释</param>
		/// <returns></returns>
		public static void Update_Photos_FileNote(int PhotoID,string PhotoNote)
		{
			string strWhere="PhotoID="+PhotoID.ToString();
			string strUpRow="";
			
			// The note goes through SqlSafeString and is wrapped in single quotes, e.g.
			// PhotoNote='front view'.
			strUpRow="PhotoNote='"+StringOper.SqlSafeString(PhotoNote ,true)+"'";

			Selnotec.www.DatasInfo.DataLayer.DBOper.w_ProductPhotos.Update_Row(strUpRow,strWhere,true);
		}

		/// <summary>
		/// 修改图片排序
		/// </summary>
		/// <param name="PhotoID">商品图片lsID</param>
		/// <param name="PhotoSort">排序号码</param>
		/// <returns></returns>
		public static void Update_Photos_FileSort(string ProductCode,int PhotoID,int PhotoSort)
		{
			// The new position is applied by the procedure, which also receives the product code.
			SqlCommand com=new SqlCommand("w_SetProductPhotoSort");
			com.CommandType=CommandType.StoredProcedure;
			SqlParameter _ProductCode=com.Parameters.Add("@ProductCode",System.Data.SqlDbType.NVarChar,20);
			_ProductCode.Value=ProductCode;
			com.Parameters.Add("@PhotoID",System.Data.SqlDbType.Int).Value=PhotoID;
			com.Parameters.Add("@PhotoSort",System.Data.SqlDbType.Int).Value=PhotoSort;

			SqlConn _sqlConn=new SqlConn();
			_sqlConn.sqlUpdate(com);
		}

		/// <summary>
		/// 返回图片集合
		/// </summary>
		/// <param name="ProductCode">商品编码</param>
		/// <returns></returns>
		public static DataSet Select_Imgs(string ProductCode)
		{
			SqlCommand com=new SqlCommand("w_Product_SelectPhotos_V3");
			com.CommandType=CommandType.StoredProcedure;
			SqlParameter _ProductCode=com.Parameters.Add("@ProductCode",System.Data.SqlDbType.NVarChar,20);
			_ProductCode.Value=ProductCode;
			
			SqlConn sqlConn=new SqlConn();
			SqlConnection sqlConnection=new SqlConnection(sqlConn.getStringConnention());
			com.Connection=sqlConnection;

			DataSet ds=new System.Data.DataSet();
			SqlDataAdapter objSqlDataAdapter=new SqlDataAdapter(com);;
			// The connection is opened by hand, so Fill leaves it open; the finally block closes
			// it even when Fill throws.
			sqlConnection.Open();

			try
			{
				objSqlDataAdapter.Fill(ds);
			}
			finally
			{
				sqlConnection.Close();
			}

			// The DataSet holds one table per result set returned by the procedure.
			return ds;
		}

	}
}
