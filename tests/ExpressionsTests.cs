/*
 * Exercises the Expressions library's Visual Basic parser and its evaluator for both languages.
 * Parsing yields a node tree plus an identifier table that ignores case and holds the very node
 * objects used in the tree. Evaluation runs a DynamicExpression against an ExpressionContext of
 * imported types and named variables. Syntax faults surface as an ExpressionsException of type
 * SyntaxError.
 */
using System;
using System.Collections.Generic;
using Expressions;
using Expressions.Ast;
using Expressions.VisualBasic;
using Xunit;

public class ExpressionsTests {
    /// <summary>
    /// Evaluates a Visual Basic formula, using an empty import list when no context is given.
    /// </summary>
    private static object Vb(string formula, ExpressionContext context = null) {
        return new DynamicExpression(formula, ExpressionLanguage.VisualBasic)
            .Invoke(context ?? new ExpressionContext(new Import[0]));
    }

    [Fact]
    public void VisualBasicFormulaParsesToTreeAndIdentifiers() {
        // AndAlso is expected at the root as ExpressionType.And, with the > comparison on its left
        // and the Not on its right.
        var result = VisualBasicParser.Parse("price * 2 + PRICE > Limit AndAlso Not (x.Name <> \"a\")");

        var and = Assert.IsType<BinaryExpression>(result.RootNode);
        Assert.Equal(ExpressionType.And, and.Type);
        var greater = Assert.IsType<BinaryExpression>(and.Left);
        Assert.Equal(ExpressionType.Greater, greater.Type);
        var add = Assert.IsType<BinaryExpression>(greater.Left);
        var multiply = Assert.IsType<BinaryExpression>(add.Left);
        Assert.Equal(ExpressionType.Multiply, multiply.Type);
        // price and PRICE resolve to one shared identifier node, so the same object appears in
        // both places in the tree.
        Assert.Same(multiply.Left, add.Right);
        var two = Assert.IsType<UnparsedNumber>(((Constant)multiply.Right).Value);
        Assert.Equal(typeof(int), two.Type);
        var not = Assert.IsType<UnaryExpression>(and.Right);
        Assert.Equal(ExpressionType.Not, not.Type);
        // The Not's operand is the parenthesised group, itself a unary node wrapping the <>
        // comparison.
        var notEqual = (BinaryExpression)((UnaryExpression)not.Operand).Operand;
        Assert.Equal(ExpressionType.NotCompares, notEqual.Type);
        Assert.Equal("Name", Assert.IsType<MemberAccess>(notEqual.Left).Name);

        // The three identifiers are price, Limit and x, and lookups ignore case, as LIMIT and
        // Price show.
        Assert.Equal(3, result.Identifiers.Count);
        Assert.True(result.Identifiers.Contains("LIMIT"));
        Assert.Same(multiply.Left, result.Identifiers["Price"]);
    }

    /// <summary>
    /// The cases are an unclosed parenthesis, an unknown operator, and a time span literal with no
    /// closing #.
    /// </summary>
    [Theory]
    [InlineData("(1 + 2")]
    [InlineData("1 $ 2")]
    [InlineData("##00:30:00")]
    public void SyntaxErrorIsExpressionsException(string formula) {
        var ex = Assert.Throws<ExpressionsException>(() => VisualBasicParser.Parse(formula));
        Assert.Equal(ExpressionsExceptionType.SyntaxError, ex.Type);
    }

    [Fact]
    public void CSharpFormulaUsesVariablesAndImport() {
        var context = new ExpressionContext(new List<Import> { new Import(typeof(Convert)) });
        context.Variables.Add("Code", "21");
        context.Variables.Add("Name", "Apple");
        context.Variables.Add("P1_Default", 40.5);

        var expression = new DynamicExpression(
            "Convert.ToDouble(Code) * 2 > P1_Default && Name.StartsWith(\"A\")",
            ExpressionLanguage.CSharp);

        Assert.Equal(true, expression.Invoke(context));
    }

    [Fact]
    public void VisualBasicFormulaUsesVariablesAndImport() {
        var context = new ExpressionContext(new List<Import> { new Import(typeof(Convert)) });
        context.Variables.Add("Qty", "4");
        context.Variables.Add("Price", 25.5);
        context.Variables.Add("Name", "Box");
        context.Variables.Add("Missing", null);

        // Names and the Convert import match regardless of case. 4 * 25.5 is 102, which is at
        // least 100, and Name is not "x", so IIf picks name & " ok".
        Assert.Equal("Box ok", Vb(
            "IIf(convert.ToDouble(qty) * PRICE >= 100 AndAlso Not Name = \"x\", name & \" ok\", \"low\")",
            context));
        // OrElse stops before the undefined name; Or evaluates it.
        Assert.Equal(true, Vb("Missing Is Nothing OrElse Undefined", context));
        Assert.Throws<ExpressionsException>(() => Vb("Missing Is Nothing Or Undefined", context));
        // / divides as floating point and ^ raises to a power, so the sum is 3.5 + 8 + 0 = 11.5.
        Assert.Equal(11.5, Vb("7 / 2 + 2 ^ 3 + CType(\"0\", Integer)"));
    }

    [Fact]
    public void LiteralsTakeTheTypeOfTheirSuffix() {
        // The suffixes are UL for ulong, l for long, S for short, UI on hex for uint, f for float
        // and d for decimal; an exponent literal with no suffix is double.
        Assert.Equal(10UL, Vb("10UL"));
        Assert.Equal(7L, Vb("7l"));
        Assert.Equal((short)7, Vb("7S"));
        Assert.Equal(255, Vb("&HFF"));
        Assert.Equal(255U, Vb("&HFFUI"));
        Assert.Equal(28, Vb("&H1C"));
        Assert.Equal(1.5f, Vb("1.5f"));
        Assert.Equal(3m, Vb("3d"));
        Assert.Equal(150.0, Vb("1.5e2"));
        // The c suffix yields the first character of the string, and doubled quotes inside a
        // string stand for one quote.
        Assert.Equal('a', Vb("\"abc\"c"));
        Assert.Equal("say \"hi\"", Vb("\"say \"\"hi\"\"\""));
        Assert.Equal(new DateTime(2020, 1, 31), Vb("#2020-01-31#"));
        // Time spans sit between ## and #, written as days.hours:minutes:seconds, and can be added
        // to a DateTime variable.
        Assert.Equal(new TimeSpan(1, 2, 3, 4), Vb("##1.02:03:04#"));
        var context = new ExpressionContext(new Import[0]);
        context.Variables.Add("Start", new DateTime(2020, 1, 31, 8, 0, 0));
        Assert.Equal(new DateTime(2020, 1, 31, 8, 30, 0), Vb("Start + ##00:30:00#", context));
    }
}
