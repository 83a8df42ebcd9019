// 一个程序集里的命名空间要有类型，别的程序集才能 using 它
namespace Selnotec.Util.Extensions { internal static class NamespaceMarker { } }
