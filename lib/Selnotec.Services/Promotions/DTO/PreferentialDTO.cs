using System.Collections.Generic;

namespace Selnotec.Services.Promotions.DTO
{
    /// <summary>
    /// 满足促销条件后可得的优惠
    /// </summary>
    public class PreferentialDTO
    {
        /// <summary>
        /// 可得的赠品
        /// </summary>
        public IList<PresentDTO> Presents { get; set; } = new List<PresentDTO>();
    }
}
