/*
 * Maps a requested interface type to a factory and returns what that factory builds. Each
 * GetService call runs the factory, so every call returns a new instance; only the two promotion
 * interfaces are registered, and any other type throws InvalidOperationException.
 */
using System;
using System.Collections.Generic;
using Selnotec.Services.Promotions;

namespace Selnotec.Common
{
    /// <summary>
    /// 服务定位：按接口给出服务的实现
    /// </summary>
    public static class ServiceLocator
    {
        private static readonly Dictionary<Type, Func<object>> services = new Dictionary<Type, Func<object>>
        {
            { typeof(IPromotionService), () => new PromotionService() },
            { typeof(IPromotionArbitratorService), () => new PromotionArbitratorService() }
        };

        /// <summary>
        /// 接口 T 的服务
        /// </summary>
        /// <exception cref="InvalidOperationException">没有 T 的服务</exception>
        public static T GetService<T>()
        {
            Func<object> create;
            if (!services.TryGetValue(typeof(T), out create))
                throw new InvalidOperationException("没有服务 " + typeof(T).FullName);
            return (T)create();
        }
    }
}
