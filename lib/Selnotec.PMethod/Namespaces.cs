// 只在 using 中出现的命名空间
namespace Selnotec.PMethod.Apportion { }
namespace Selnotec.PMethod.Cache { }
namespace Selnotec.PMethod.Database { }
namespace Selnotec.PMethod.DataConvert { }
namespace Selnotec.PMethod.HttpOper { }
namespace Selnotec.PMethod.Images { }
