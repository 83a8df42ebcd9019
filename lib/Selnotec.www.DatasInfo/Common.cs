// 只在 using 中出现的命名空间
namespace Selnotec.www.DatasInfo.Common { internal static class NamespaceMarker { } }
