// 只在 using 中出现的命名空间；有类型的那个才能被别的程序集 using
namespace Selnotec.PMethod.Apportion { }
namespace Selnotec.PMethod.Cache { }
namespace Selnotec.PMethod.Database { }
namespace Selnotec.PMethod.DataConvert { }
namespace Selnotec.PMethod.HttpOper { internal static class NamespaceMarker { } }
namespace Selnotec.PMethod.Images { }
