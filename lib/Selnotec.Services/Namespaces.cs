// 只在 using 中出现的命名空间；有类型的那个才能被别的程序集 using
namespace Selnotec.Services.Products.ForSale.Service { internal static class NamespaceMarker { } }
