/*
 * Turns a sequence of objects into xUnit theory rows: one object[] per item, holding the values of
 * the properties declared directly on T.
 */
using System.Linq;
using System.Reflection;
using System.Collections.Generic;

namespace Xunit
{
    public static class XUnitExtensions
    {
        public static object[][] ToTheoryData<T>(this IEnumerable<T> data)
        {
            var properties = typeof(T).GetTypeInfo().DeclaredProperties;

            return data.Select(d =>
                properties.Select(p => p.GetValue(d)).ToArray()).ToArray();
        }
    }
}
