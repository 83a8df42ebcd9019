/*
 * Reads and inserts rows of the Addressee table. Select appends the caller's text after where, so
 * it needs a complete condition such as "UserID=5". Insert adds one address with parameters and
 * reads back the new identity in the same round trip.
 */
using System.Data;
using System.Data.SqlClient;
using Selnotec.PMethod.Sql;

namespace Selnotec.www.DatasInfo.DataLayer.DBOper
{
    /// <summary>
    /// 收件人地址表 Addressee
    /// </summary>
    public static class Addressee
    {
        /// <summary>
        /// select * from Addressee where ...
        /// </summary>
        public static DataTable Select(string where)
        {
            return new SqlConn().sqlExecute("select * from Addressee where " + where);
        }

        /// <summary>
        /// 新增地址，返回新的 AddresseeID（也写回 addressee）
        /// </summary>
        public static int Insert(DataClasses.Addressee addressee)
        {
            // scope_identity returns the identity created by this insert in this batch, not one
            // made by a trigger or another session.
            SqlCommand cmd = new SqlCommand("insert into Addressee (UserID,Addressee,Province,City,Area,Address,Postalcode,Phone,MobilePhone)"
                + " values (@UserID,@Addressee,@Province,@City,@Area,@Address,@Postalcode,@Phone,@MobilePhone);"
                + " select cast(scope_identity() as int)");
            // AddWithValue takes each parameter's SQL type from the .NET type of its value.
            cmd.Parameters.AddWithValue("@UserID", addressee.UserID);
            cmd.Parameters.AddWithValue("@Addressee", DbValue.Of(addressee.Addressee_));
            cmd.Parameters.AddWithValue("@Province", DbValue.Of(addressee.Province));
            cmd.Parameters.AddWithValue("@City", DbValue.Of(addressee.City));
            cmd.Parameters.AddWithValue("@Area", DbValue.Of(addressee.Area));
            cmd.Parameters.AddWithValue("@Address", DbValue.Of(addressee.Address));
            cmd.Parameters.AddWithValue("@Postalcode", DbValue.Of(addressee.Postalcode));
            cmd.Parameters.AddWithValue("@Phone", DbValue.Of(addressee.Phone));
            cmd.Parameters.AddWithValue("@MobilePhone", DbValue.Of(addressee.MobilePhone));
            DataTable dt = new SqlConn().sqlExecute(cmd);
            // The SQL cast to int matters: scope_identity returns numeric, which would not unbox
            // to int here.
            addressee.AddresseeID = (int)dt.Rows[0][0];
            return addressee.AddresseeID;
        }
    }
}
