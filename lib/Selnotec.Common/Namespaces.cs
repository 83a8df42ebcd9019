// 只在 using 中出现的命名空间；有类型的那个才能被别的程序集 using
namespace Selnotec.Common.Cache { internal static class NamespaceMarker { } }
