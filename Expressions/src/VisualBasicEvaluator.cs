/*
 * Walks a VB expression tree and computes its value against an ExpressionContext. Identifiers are
 * the context's variables, or else its imported types when they lead a member access. Arithmetic
 * and comparison go through the runtime binder, so mixed numeric types widen as in C#; "/" always
 * divides as floating point (decimal stays decimal) and "^" as double, as VB does.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Expressions.Ast;

namespace Expressions.VisualBasic {
internal class VisualBasicEvaluator {
    /// <summary>
    /// Type keywords are checked before imports and ignore case, so "integer" and "Integer" both
    /// give int.
    /// </summary>
    private static readonly Dictionary<string, Type> TypeKeywords
        = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase) {
            { "Boolean", typeof(bool) }, { "Byte", typeof(byte) }, { "Char", typeof(char) },
            { "Date", typeof(DateTime) }, { "Decimal", typeof(decimal) },
            { "Double", typeof(double) },
            { "Integer", typeof(int) }, { "Long", typeof(long) }, { "Object", typeof(object) },
            { "SByte", typeof(sbyte) }, { "Short", typeof(short) }, { "Single", typeof(float) },
            { "String", typeof(string) }, { "UInteger", typeof(uint) }, { "ULong", typeof(ulong) },
            { "UShort", typeof(ushort) }
        };

    private readonly ExpressionContext _context;

    public VisualBasicEvaluator(ExpressionContext context) {
        _context = context;
    }

    /// <summary>
    /// Tests the node against each node class in turn and dispatches to the first match; any other
    /// node class throws NotSupportedException.
    /// </summary>
    public object Evaluate(IAstNode node) {
        var constant = node as Constant;
        if (constant != null) {
            var number = constant.Value as UnparsedNumber;
            // Non-numeric constants are returned exactly as stored, including null for Nothing.
            return number == null ? constant.Value : ParseNumber(number);
        }

        var identifier = node as IdentifierAccess;
        if (identifier != null) {
            object value;
            // Only a missing name throws: a variable that is present but holds null evaluates to
            // null.
            if (!_context.Variables.TryGetValue(identifier.Name, out value)) {
                throw new ExpressionsException(
                    "'" + identifier.Name + "' is not defined",
                    ExpressionsExceptionType.UndefinedName
                );
            }
            return value;
        }

        var binary = node as BinaryExpression;
        if (binary != null) {
            return EvaluateBinary(binary);
        }

        var unary = node as UnaryExpression;
        if (unary != null) {
            dynamic operand = Evaluate(unary.Operand);
            switch (unary.Type) {
                case ExpressionType.Not:
                    // A bool gets logical negation and any other value gets bitwise complement, so
                    // Not 5 gives -6.
                    return operand is bool ? !operand : ~operand;
                case ExpressionType.Minus:
                    return -operand;
                case ExpressionType.Plus:
                    return +operand;
                // Reached for Group, which simply passes the inner value through.
                default:
                    return operand;
            }
        }

        var conditional = node as Conditional;
        if (conditional != null) {
            // A non-bool condition throws InvalidCastException from the unboxing cast.
            return (bool)Evaluate(conditional.Condition)
                ? Evaluate(conditional.Then)
                : Evaluate(conditional.Else);
        }

        var cast = node as Cast;
        if (cast != null) {
            return EvaluateCast(cast);
        }

        var member = node as MemberAccess;
        if (member != null) {
            return InvokeMember(
                member.Operand,
                member.Name,
                BindingFlags.GetProperty | BindingFlags.GetField,
                null
            );
        }

        var call = node as MethodCall;
        if (call != null) {
            var method = call.Operand as MemberAccess;
            if (method == null) {
                // A bare call such as F(1), with no value or type before the dot, has no target to
                // bind to.
                throw new NotSupportedException(
                    "Only methods of a value or an imported type can be called"
                );
            }
            return InvokeMember(
                method.Operand,
                method.Name,
                BindingFlags.InvokeMethod,
                call.Arguments.Select(Evaluate).ToArray()
            );
        }

        throw new NotSupportedException(node.GetType().Name);
    }

    private object EvaluateBinary(BinaryExpression node) {
        object left = Evaluate(node.Left);

        // OrElse and AndAlso stop once the left side decides.
        if (node.Type == ExpressionType.Or) {
            // Both sides must be bool. The right side is skipped whenever the left decides the
            // result, so False And x never evaluates x.
            return (bool)left || (bool)Evaluate(node.Right);
        }
        if (node.Type == ExpressionType.And) {
            return (bool)left && (bool)Evaluate(node.Right);
        }

        object right = Evaluate(node.Right);
        // The runtime binder picks the operator from the operands' runtime types, so int + long
        // gives long and int + double gives double.
        dynamic a = left, b = right;

        switch (node.Type) {
            // On bools these operators are logical; on integers they are bitwise.
            case ExpressionType.OrBoth: return a | b;
            case ExpressionType.AndBoth: return a & b;
            case ExpressionType.Xor: return a ^ b;
            case ExpressionType.Compares: return AreEqual(left, right);
            case ExpressionType.NotCompares: return !AreEqual(left, right);
            // True only for the same object or for two nulls, so two separately boxed numbers are
            // never identical.
            case ExpressionType.Equals: return ReferenceEquals(left, right);
            case ExpressionType.Less: return Compare(left, right) < 0;
            case ExpressionType.Greater: return Compare(left, right) > 0;
            case ExpressionType.LessOrEquals: return Compare(left, right) <= 0;
            case ExpressionType.GreaterOrEquals: return Compare(left, right) >= 0;
            case ExpressionType.Add: return a + b;
            case ExpressionType.Subtract: return a - b;
            case ExpressionType.Multiply: return a * b;
            case ExpressionType.Modulo: return a % b;
            // String.Concat turns a null operand into nothing added, so "a" & Nothing gives "a".
            case ExpressionType.Concat: return String.Concat(left, right);
            case ExpressionType.Power:
                // Both operands become double, so 2 ^ 3 gives 8.0 as a double.
                return Math.Pow(Convert.ToDouble(left), Convert.ToDouble(right));
            case ExpressionType.Divide:
                // Decimal division keeps decimal precision: 10D / 4 gives 2.5D. Otherwise both
                // sides become double, so 7 / 2 gives 3.5 rather than 3.
                if (left is decimal || right is decimal) {
                    return a / b;
                }
                return Convert.ToDouble(left) / Convert.ToDouble(right);
        }
        // Reached by the unary operator types, which the switch does not handle.
        throw new NotSupportedException(node.Type.ToString());
    }

    /// <summary>
    /// Text compares ordinally with text; Nothing equals only Nothing; anything else uses the
    /// operators of its runtime types, so 1 = 1.0 holds.
    /// </summary>
    private static bool AreEqual(object left, object right) {
        if (left is string || right is string) {
            // Both sides are converted to invariant text first, so "1" = 1 is True, and because a
            // null converts to empty text, "" = Nothing is True.
            return Compare(left, right) == 0;
        }
        if (left == null || right == null) {
            return left == right;
        }
        // Operand types that define no == operator between them throw from the runtime binder.
        return (dynamic)left == (dynamic)right;
    }

    private static int Compare(object left, object right) {
        if (left is string || right is string) {
            // Ordinal order compares character codes, so "B" < "a" holds, since uppercase letters
            // come first.
            return String.CompareOrdinal(
                Convert.ToString(left, CultureInfo.InvariantCulture),
                Convert.ToString(right, CultureInfo.InvariantCulture)
            );
        }
        dynamic a = left, b = right;
        return a < b ? -1 : a > b ? 1 : 0;
    }

    /// <summary>
    /// CType converts between convertible types; DirectCast only lets through a value that already
    /// is of the type.
    /// </summary>
    private object EvaluateCast(Cast node) {
        object value = Evaluate(node.Operand);
        Type type;
        // Resolution falls back from keyword to imported type to Type.GetType; the last step
        // ignores case and throws TypeLoadException for an unknown name.
        if (!TypeKeywords.TryGetValue(node.Type.Name, out type)) {
            type = FindImport(node.Type.Name) ?? Type.GetType(node.Type.Name, true, true);
        }
        if (node.Type.ArrayIndex > 0) {
            // Rank 1 uses MakeArrayType() to get the vector type T[]; MakeArrayType(1) would give
            // a different multidimensional rank-1 type.
            type = node.Type.ArrayIndex == 1
                ? type.MakeArrayType()
                : type.MakeArrayType(node.Type.ArrayIndex);
        }

        // Nothing, and any value already of the type, pass through unchanged for both kinds of
        // cast.
        if (value == null || type.IsInstanceOfType(value)) {
            return value;
        }
        if (node.CastType == CastType.Cast) {
            throw new InvalidCastException(
                "Cannot cast " + value.GetType().Name + " to " + type.Name
            );
        }
        // The invariant culture makes CType("1.5", Double) give 1.5 in every locale.
        return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// An identifier that names no variable but an imported type reaches that type's static
    /// members; any other operand is evaluated and its instance members are used.
    /// </summary>
    private object InvokeMember(IAstNode operand, string name, BindingFlags flags, object[] args) {
        var identifier = operand as IdentifierAccess;
        // A variable takes precedence over an imported type of the same name; if no import
        // matches, the identifier is evaluated normally and raises UndefinedName.
        var type = identifier != null && !_context.Variables.ContainsKey(identifier.Name)
            ? FindImport(identifier.Name)
            : null;
        object target = null;

        if (type != null) {
            flags |= BindingFlags.Static;
        }
        else {
            target = Evaluate(operand);
            type = target.GetType();
            flags |= BindingFlags.Instance;
        }

        // IgnoreCase lets "length" find Length; args is null for property and field reads.
        return type.InvokeMember(
            name,
            flags | BindingFlags.Public | BindingFlags.IgnoreCase,
            null,
            target,
            args,
            CultureInfo.InvariantCulture
        );
    }

    /// <summary>
    /// Matches the short name or the full name, ignoring case; when several imports match, the
    /// first one in the list wins.
    /// </summary>
    private Type FindImport(string name) {
        return _context.Imports
            .Select(p => p.Type)
            .FirstOrDefault(p =>
                String.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase) ||
                String.Equals(p.FullName, name, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// The literal's text is parsed as its target type with the styles the parser chose; a char
    /// literal such as 65c is the character with that code.
    /// </summary>
    private static object ParseNumber(UnparsedNumber number) {
        if (number.Type == typeof(char)) {
            // The code must fit an unsigned 16-bit value; anything larger makes the parse throw
            // OverflowException.
            return (char)UInt16.Parse(
                number.Value,
                number.NumberStyles,
                CultureInfo.InvariantCulture
            );
        }
        // The text goes to the target type's own Parse with the parser's styles; for example,
        // Int32 with "FF" and NumberStyles.HexNumber gives 255.
        return number.Type
            .GetMethod(
                "Parse",
                new[] { typeof(string), typeof(NumberStyles), typeof(IFormatProvider) }
            )
            .Invoke(
                null,
                new object[] { number.Value, number.NumberStyles, CultureInfo.InvariantCulture }
            );
    }
}
}
