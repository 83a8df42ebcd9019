/*
 * Declares an empty internal class that has no members.
 */
using Selnotec.www.DatasInfo.ModelInfo;
using Selnotec.www.DatasInfo.DataLayer.DBOper;

namespace Selnotec.www.Rules.Product
{
    class w_LimitSales
    {

    }
}
