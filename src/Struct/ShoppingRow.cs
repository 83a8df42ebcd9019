/*
 * Holds one cart line: product ID, type code, amount and a reference value. ProductID starts empty
 * rather than null.
 */
using System;
using Selnotec.www.DatasInfo.ModelInfo;

namespace Selnotec.www.Rules.Struct
{
    public class ShoppingRow
    {
        public string ProductID;
        public string TypeCode;
        public int OrderAmount;
        public string RefVaule;//团购时的参考量

        public ShoppingRow()
        {
            ProductID = "";
        }
    }
}
