/*
 * A formula with its language. C# formulas go to DynamicExpresso with the context's imports and
 * variables; VB formulas are parsed once here and their tree is evaluated against the context on
 * each Invoke.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DynamicExpresso;
using Expressions.VisualBasic;

namespace Expressions {
public enum ExpressionLanguage {
    CSharp,
    VisualBasic
}

public class Import {
    public Import(Type type) {
        Type = type;
    }

    public Type Type { get; private set; }
}

public class ExpressionContext {
    public ExpressionContext(IEnumerable<Import> imports) {
        Imports = imports.ToList();
    }

    public IList<Import> Imports { get; private set; }

    /// <summary>
    /// Names ignore case, as VB identifiers do.
    /// </summary>
    public IDictionary<string, object> Variables { get; }
        = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
}

public class DynamicExpression {
    private readonly string _expression;
    private readonly ParseResult _parseResult;

    /// <summary>
    /// A VB formula is parsed here, so a syntax error surfaces as an ExpressionsException before
    /// any Invoke.
    /// </summary>
    public DynamicExpression(string expression, ExpressionLanguage language) {
        _expression = expression;
        if (language == ExpressionLanguage.VisualBasic) {
            _parseResult = VisualBasicParser.Parse(expression);
        }
    }

    public object Invoke(ExpressionContext context) {
        if (_parseResult != null) {
            return new VisualBasicEvaluator(context).Evaluate(_parseResult.RootNode);
        }

        var interpreter = new Interpreter();
        foreach (var import in context.Imports) {
            interpreter.Reference(import.Type);
        }
        foreach (var variable in context.Variables) {
            interpreter.SetVariable(variable.Key, variable.Value);
        }
        return interpreter.Eval(_expression);
    }
}
}
