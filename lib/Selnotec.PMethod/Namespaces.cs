// 只在 using 中出现的命名空间；有类型的那个才能被别的程序集 using
namespace Selnotec.PMethod.Apportion { internal static class NamespaceMarker { } }
namespace Selnotec.PMethod.Cache { internal static class NamespaceMarker { } }
namespace Selnotec.PMethod.Database { internal static class NamespaceMarker { } }
namespace Selnotec.PMethod.DataConvert { internal static class NamespaceMarker { } }
namespace Selnotec.PMethod.HttpOper { internal static class NamespaceMarker { } }
namespace Selnotec.PMethod.Images { internal static class NamespaceMarker { } }
