// 只在 using 中出现的命名空间
namespace Selnotec.www.Rules.User { }
namespace Selnotec.www.Rules.Active { }
