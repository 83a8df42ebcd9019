namespace Selnotec.www.Rules.Activities.Model
{
    /// <summary>
    /// 模特类
    /// </summary>
    public class ModelInfo
    {
        /// <summary>
        /// 模特详细类
        /// </summary>
        public class ModelDetail
        {
            /// <summary>
            /// 模特序列号
            /// </summary>
            public string ModelId = "";

            /// <summary>
            /// 模特名字
            /// </summary>
            public string ModelName = "";

            /// <summary>
            /// 模特性别
            /// </summary>
            public string ModelSex = "";

            /// <summary>
            /// 模特年龄
            /// </summary>
            public string ModelAge = "";

            /// <summary>
            /// 模特联系电话
            /// </summary>
            public string ModelMobile = "";

            /// <summary>
            /// 模特邮箱
            /// </summary>
            public string ModelEmail = "";

            /// <summary>
            /// 模特胸围
            /// </summary>
            public string ModelBust = "";

            /// <summary>
            /// 模特腰围
            /// </summary>
            public string ModelWaist = "";

            /// <summary>
            /// 模特臀围
            /// </summary>
            public string ModelHips = "";

            /// <summary>
            /// 模特身高
            /// </summary>
            public string ModelHeight = "";

            /// <summary>
            /// 模特体重
            /// </summary>
            public string ModelWeigh = "";

            /// <summary>
            /// 模特背景
            /// </summary>
            public string ModelBackdrop = "";

            /// <summary>
            /// 模特经历
            /// </summary>
            public string ModelExperience = "";

            /// <summary>
            /// 模特个人宣言
            /// </summary>
            public string ModelEnounce = "";
        }

        /// <summary>
        /// 模特照片信息
        /// </summary>
        public class ModelPhotoInfo
        {
            /// <summary>
            /// 模特照片序列号
            /// </summary>
            public string PhotoId = "";

            /// <summary>
            /// 图片所属模特的序列号
            /// </summary>
            public string PhotoModelId = "";

            /// <summary>
            /// 图片名字
            /// </summary>
            public string PhotoName = "";

            /// <summary>
            /// 图片高度
            /// </summary>
            public string Photohigh = "0";

            /// <summary>
            /// 图片宽度
            /// </summary>
            public string Photowidth = "0";

            /// <summary>
            /// 图片类型
            /// </summary>
            public string PhotoType = "";
        }
    }
}
