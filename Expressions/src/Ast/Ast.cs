/*
 * The expression tree the grammar builds: plain nodes holding their parts, with no behaviour of
 * their own. Numeric literals stay as UnparsedNumber text until they are evaluated.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;

namespace Expressions.Ast {
public interface IAstNode {
}

/// <summary>
/// Or and And are evaluated as short-circuit operators, and OrBoth and AndBoth always evaluate both
/// sides. Compares and NotCompares test value equality, while Equals tests reference identity.
/// Group stands for parentheses and yields its operand unchanged.
/// </summary>
public enum ExpressionType {
    Or, OrBoth, Xor, And, AndBoth, Not,
    Compares, NotCompares, Equals,
    Less, Greater, LessOrEquals, GreaterOrEquals,
    Add, Subtract, Concat, Multiply, Divide, Modulo, Power,
    Plus, Minus, Group
}

/// <summary>
/// Convert falls back to Convert.ChangeType when the value is not already of the target type; Cast
/// throws InvalidCastException instead.
/// </summary>
public enum CastType {
    Convert, Cast
}

public class Constant : IAstNode {
    /// <summary>
    /// These shared instances are reused wherever the literal appears; Null holds a null Value,
    /// which evaluates to null as it stands.
    /// </summary>
    public static readonly Constant True = new Constant(true);
    public static readonly Constant False = new Constant(false);
    public static readonly Constant Null = new Constant(null);

    public Constant(object value) {
        Value = value;
    }

    /// <summary>
    /// May hold an UnparsedNumber, which is parsed again on every evaluation rather than cached
    /// here.
    /// </summary>
    public object Value { get; private set; }
}

/// <summary>
/// Not a node itself: it travels inside a Constant. Type must be char or a type with a public
/// static Parse(string, NumberStyles, IFormatProvider) overload, because that overload is looked up
/// by reflection.
/// </summary>
public class UnparsedNumber {
    public UnparsedNumber(string value, Type type, NumberStyles numberStyles) {
        Value = value;
        Type = type;
        NumberStyles = numberStyles;
    }

    public string Value { get; private set; }
    public Type Type { get; private set; }
    public NumberStyles NumberStyles { get; private set; }
}

/// <summary>
/// Name is matched against the context's variables ignoring case; as the operand of a member access
/// or call it may instead name an imported type.
/// </summary>
public class IdentifierAccess : IAstNode {
    public IdentifierAccess(string name) {
        Name = name;
    }

    public string Name { get; private set; }
}

public class BinaryExpression : IAstNode {
    public BinaryExpression(IAstNode left, IAstNode right, ExpressionType type) {
        Left = left;
        Right = right;
        Type = type;
    }

    public IAstNode Left { get; private set; }
    public IAstNode Right { get; private set; }
    public ExpressionType Type { get; private set; }
}

public class UnaryExpression : IAstNode {
    public UnaryExpression(IAstNode operand, ExpressionType type) {
        Operand = operand;
        Type = type;
    }

    public IAstNode Operand { get; private set; }
    public ExpressionType Type { get; private set; }
}

public class TypeIdentifier {
    public TypeIdentifier(string name, int arrayIndex) {
        Name = name;
        ArrayIndex = arrayIndex;
    }

    /// <summary>
    /// A type keyword such as Integer, an imported type's short or full name, or a name that
    /// Type.GetType can resolve.
    /// </summary>
    public string Name { get; private set; }

    /// <summary>
    /// The array rank written after the name: 0 for none, 1 for "()", 2 for "(,)".
    /// </summary>
    public int ArrayIndex { get; private set; }
}

public class Cast : IAstNode {
    public Cast(IAstNode operand, TypeIdentifier type, CastType castType) {
        Operand = operand;
        Type = type;
        CastType = castType;
    }

    public IAstNode Operand { get; private set; }
    public TypeIdentifier Type { get; private set; }
    public CastType CastType { get; private set; }
}

/// <summary>
/// Only the branch the condition selects is evaluated, and the condition must produce a bool.
/// </summary>
public class Conditional : IAstNode {
    public Conditional(IAstNode condition, IAstNode then, IAstNode @else) {
        Condition = condition;
        Then = then;
        Else = @else;
    }

    public IAstNode Condition { get; private set; }
    public IAstNode Then { get; private set; }
    public IAstNode Else { get; private set; }
}

public class MethodCall : IAstNode {
    /// <summary>
    /// Gives a call with no arguments an empty collection, so the argument list is never null.
    /// </summary>
    public MethodCall(IAstNode operand)
        : this(operand, new AstNodeCollection()) {
    }

    public MethodCall(IAstNode operand, AstNodeCollection arguments) {
        Operand = operand;
        Arguments = arguments;
    }

    /// <summary>
    /// Must be a MemberAccess to be evaluated; any other operand is rejected as unsupported.
    /// </summary>
    public IAstNode Operand { get; private set; }
    public AstNodeCollection Arguments { get; private set; }
}

public class MemberAccess : IAstNode {
    public MemberAccess(IAstNode operand, string name) {
        Operand = operand;
        Name = name;
    }

    public IAstNode Operand { get; private set; }
    public string Name { get; private set; }
}

/// <summary>
/// The grammar grows an argument list by building a new collection from the previous one plus the
/// next argument.
/// </summary>
public class AstNodeCollection : ReadOnlyCollection<IAstNode> {
    public AstNodeCollection(params IAstNode[] nodes)
        : base(nodes) {
    }

    /// <summary>
    /// Builds a new list and leaves the earlier collection unchanged, so appending c to (a, b)
    /// yields a separate (a, b, c).
    /// </summary>
    public AstNodeCollection(AstNodeCollection nodes, IAstNode node)
        : base(nodes.Concat(new[] { node }).ToList()) {
    }
}

/// <summary>
/// Identifiers are keyed by Name under the given comparer, so adding a second identifier whose name
/// matches under that comparer throws ArgumentException.
/// </summary>
public class IdentifierCollection : KeyedCollection<string, IdentifierAccess> {
    public IdentifierCollection(IEqualityComparer<string> comparer)
        : base(comparer) {
    }

    protected override string GetKeyForItem(IdentifierAccess item) {
        return item.Name;
    }
}
}
