/*
 * Groups shopping rows under a suit code, both as an array and as a list.
 */
using System.Collections.Generic;

namespace Selnotec.www.Rules.Struct
{
    public class Suits
    {
        public string SuitCode;
        public int intRow;
        public ShoppingRow[] Srs;

        public List<ShoppingRow> Items;
    }
}
