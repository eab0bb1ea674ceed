using System;
using System.Linq.Expressions;
using System.Reflection;

namespace ValleVex.Utils
{
    /// <summary>
    /// Reads the property a lambda such as x => x.Name or () => Name selects, also when its body
    /// is wrapped in a conversion (x => (object)x.Count).
    /// </summary>
    public static class PropertyHelper<T>
    {
        public static string GetPropertyName<TP>(Expression<Func<T, TP>> expression)
        {
            return GetPropertyName((Expression)expression);
        }

        public static string GetPropertyName(Expression expression)
        {
            return GetMemberExpression(expression).Member.Name;
        }

        public static PropertyInfo GetProperty<TP>(Expression<Func<T, TP>> expression)
        {
            return (PropertyInfo)GetMemberExpression(expression).Member;
        }

        private static MemberExpression GetMemberExpression(Expression expression)
        {
            if (expression is LambdaExpression lambda)
            {
                expression = lambda.Body;
            }

            if (expression is UnaryExpression unary &&
                (unary.NodeType == ExpressionType.Convert || unary.NodeType == ExpressionType.ConvertChecked))
            {
                expression = unary.Operand;
            }

            return (MemberExpression)expression;
        }
    }
}
