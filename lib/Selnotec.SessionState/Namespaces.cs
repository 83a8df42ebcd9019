// 只在 using 中出现的命名空间；有类型的那个才能被别的程序集 using
namespace Selnotec.SessionState.CacheHandle.util { internal static class NamespaceMarker { } }
