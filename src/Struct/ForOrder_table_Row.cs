/*
 * Field holder for one order line: code, name, size, unit, amount, PForOrder and two prices.
 */
namespace Selnotec.www.Rules.Struct
{
    public class ForOrder_table_Row
    {
        public string ProductCode;
        public int OrderAmount;
        public string ProductName;
        public int PForOrder;
        public string Size;
        public double VPrice;
        public double Price;
        public string Unit;
    }
}
