/*
 * What a parse hands back: the expression tree with the identifiers it referenced. A failed parse
 * throws an ExpressionsException typed SyntaxError, an unknown variable one typed UndefinedName.
 */
using System;
using Expressions.Ast;

namespace Expressions {
public class ParseResult {
    public ParseResult(IAstNode rootNode, IdentifierCollection identifiers) {
        RootNode = rootNode;
        Identifiers = identifiers;
    }

    public IAstNode RootNode { get; private set; }
    public IdentifierCollection Identifiers { get; private set; }
}

public enum ExpressionsExceptionType {
    SyntaxError,
    UndefinedName
}

public class ExpressionsException : Exception {
    public ExpressionsException(
            string message,
            ExpressionsExceptionType type,
            Exception innerException = null)
        : base(message, innerException) {
        Type = type;
    }

    public ExpressionsExceptionType Type { get; private set; }
}
}
