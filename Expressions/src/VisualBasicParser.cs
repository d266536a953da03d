/*
 * Turns a formula string into an expression tree by running it through the lexer and the parser's
 * prog rule, then returns that tree with the identifiers it referenced. The recovery overrides
 * throw instead of resynchronising, so the first syntax error ends the parse, and Parse wraps any
 * failure that is not already an ExpressionsException as a SyntaxError. The literal helpers are
 * called from the grammar rules. They strip delimiters and type suffixes, and numeric text is kept
 * as an UnparsedNumber with a target type and number styles, so conversion happens later.
 * CreateIdentifier deduplicates names in _identifiers, which is per instance and fills up as rules
 * run.
 */
using System;
using System.Linq;
using Antlr.Runtime;
using Expressions.Ast;

namespace Expressions.VisualBasic {
partial class VisualBasicParser {
    /// <summary>
    /// Each call builds its own lexer, token stream and parser, so the identifier collection starts
    /// empty for every formula.
    /// </summary>
    public static ParseResult Parse(string expression) {
        try {
            var inputStream = new ANTLRStringStream(expression);
            var lexer = new VisualBasicLexer(inputStream);
            var tokenStream = new CommonTokenStream(lexer);

            var parser = new VisualBasicParser(tokenStream);
            var result = parser.prog();

            var ast = result.value;

            return new ParseResult(ast, parser._identifiers);
        }
        catch (ExpressionsException) { throw; }
        catch (Exception ex) {
            throw new ExpressionsException(
                "Compilation failed", 
                ExpressionsExceptionType.SyntaxError, 
                ex
            );
        }
    }

    /// <summary>
    /// Lookups ignore case, so "Total" and "total" resolve to one IdentifierAccess.
    /// </summary>
    private readonly IdentifierCollection _identifiers
        = new IdentifierCollection(StringComparer.OrdinalIgnoreCase);

    public override object RecoverFromMismatchedSet(
            IIntStream input,
            RecognitionException e,
            BitSet follow) {
        // Rethrowing here keeps the runtime from deleting or inserting tokens to carry on, so a
        // malformed formula never yields a partial tree.
        throw e;
    }

    protected override object RecoverFromMismatchedToken(
            IIntStream input,
            int ttype,
            BitSet follow) {
        // Throwing a mismatch replaces single-token repair, so an unexpected token fails straight
        // away.
        throw new MismatchedTokenException(ttype, input);
    }

    public override void ReportError(RecognitionException ex) {
        // Any error the runtime reports becomes a compilation failure carrying the recognition
        // exception.
        throw new ExpressionsException(
            "Compilation failed",
            ExpressionsExceptionType.SyntaxError,
            ex
        );
    }

    /// <summary>
    /// One delimiter character is dropped from each end before parsing, which uses the current
    /// culture, and bad text throws here.
    /// </summary>
    private Constant ParseDateTime(string text) {
        return new Constant(
            DateTime.Parse(
                text.Substring(1, text.Length - 2)
            )
        );
    }

    /// <summary>
    /// Two leading characters and one trailing character are dropped before TimeSpan.Parse.
    /// </summary>
    private Constant ParseTimeSpan(string text) {
        return new Constant(
            TimeSpan.Parse(
                text.Substring(2, text.Length - 3)
            )
        );
    }

    private Constant ParseHex(string text) {
        return ParseDecimal(text, System.Globalization.NumberStyles.AllowHexSpecifier);
    }

    private Constant ParseDecimal(string text) {
        return ParseDecimal(text, System.Globalization.NumberStyles.None);
    }

    /// <summary>
    /// Two-letter suffixes are tested before their one-letter tails, so "10UL" becomes "10" as
    /// ulong and not "10U" as long. The same holds for "ui" before "i" and "us" before "s".
    /// </summary>
    private Constant ParseDecimal(string text, System.Globalization.NumberStyles numberStyles) {
        var hex = (numberStyles & System.Globalization.NumberStyles.AllowHexSpecifier) != 0;

        if (text.EndsWith("ul", StringComparison.OrdinalIgnoreCase)) {
            return new Constant(
                new UnparsedNumber(
                    text.Substring(0, text.Length - 2),
                    typeof(ulong),
                    numberStyles
                )
            );
        }
        else if (text.EndsWith("l", StringComparison.OrdinalIgnoreCase)) {
            return new Constant(
                new UnparsedNumber(
                    text.Substring(0, text.Length - 1),
                    typeof(long),
                    numberStyles
                )
            );
        }
        else if (text.EndsWith("ui", StringComparison.OrdinalIgnoreCase)) {
            return new Constant(
                new UnparsedNumber(
                    text.Substring(0, text.Length - 2),
                    typeof(uint),
                    numberStyles
                )
            );
        }
        else if (text.EndsWith("i", StringComparison.OrdinalIgnoreCase)) {
            return new Constant(
                new UnparsedNumber(
                    text.Substring(0, text.Length - 1),
                    typeof(int),
                    numberStyles
                )
            );
        }
        else if (text.EndsWith("us", StringComparison.OrdinalIgnoreCase)) {
            return new Constant(
                new UnparsedNumber(
                    text.Substring(0, text.Length - 2),
                    typeof(ushort),
                    numberStyles
                )
            );
        }
        else if (text.EndsWith("s", StringComparison.OrdinalIgnoreCase)) {
            return new Constant(
                new UnparsedNumber(
                    text.Substring(0, text.Length - 1),
                    typeof(short),
                    numberStyles
                )
            );
        }
        else if (!hex && text.EndsWith("c", StringComparison.OrdinalIgnoreCase)) {
            // c is a hex digit too, so hex "1C" stays a number.
            return new Constant(
                new UnparsedNumber(
                    text.Substring(0, text.Length - 1),
                    typeof(char),
                    numberStyles
                )
            );
        }
        else if (!hex && (
            text.EndsWith("f", StringComparison.OrdinalIgnoreCase) ||
            text.EndsWith("r", StringComparison.OrdinalIgnoreCase) ||
            text.EndsWith("d", StringComparison.OrdinalIgnoreCase))) {
            // Float suffixes apply only to non-hex text, because f and d are valid hex digits: hex
            // "FF" falls through to int rather than float.
            return ParseFloatingPoint(text);
        }

        // Text with no suffix, such as "42", is kept whole and typed as int.
        return new Constant(
            new UnparsedNumber(
                text,
                typeof(int),
                numberStyles
            )
        );
    }

    /// <summary>
    /// The last character picks the type: "1.5f" gives "1.5" as float, "2r" gives double and "3d"
    /// gives decimal. Any other ending keeps the full text as double.
    /// </summary>
    private Constant ParseFloatingPoint(string text) {
        switch (Char.ToLowerInvariant(text[text.Length - 1])) {
            case 'd':
                return new Constant(
                    new UnparsedNumber(
                        text.Substring(0, text.Length - 1),
                        typeof(decimal),
                        System.Globalization.NumberStyles.AllowDecimalPoint | 
                            System.Globalization.NumberStyles.AllowExponent
                    )
                );
            case 'r':
                return new Constant(
                    new UnparsedNumber(
                        text.Substring(0, text.Length - 1),
                        typeof(double),
                        System.Globalization.NumberStyles.AllowDecimalPoint | 
                            System.Globalization.NumberStyles.AllowExponent
                    )
                );
            case 'f':
                return new Constant(
                    new UnparsedNumber(
                        text.Substring(0, text.Length - 1),
                        typeof(float),
                        System.Globalization.NumberStyles.AllowDecimalPoint | 
                            System.Globalization.NumberStyles.AllowExponent
                    )
                );
        }

        return new Constant(
            new UnparsedNumber(
                text,
                typeof(double),
                System.Globalization.NumberStyles.AllowDecimalPoint | 
                    System.Globalization.NumberStyles.AllowExponent
            )
        );
    }

    private Constant ParseCharacter(string text) {
        // Only the first character between the delimiters is kept, so anything after it is
        // dropped.
        text = text.Substring(1, text.Length - 2);
        return new Constant(text[0]);
    }

    private Constant ParseString(string text) {
        // Doubled quotes inside the literal collapse to one, so the body a""b becomes a"b.
        text = text.Substring(1, text.Length - 2)
            .Replace("\"\"", "\"");

        return new Constant(text);
    }

    /// <summary>
    /// Returning the stored instance means every use of one name in a formula shares a single
    /// IdentifierAccess node.
    /// </summary>
    private IdentifierAccess CreateIdentifier(string text) {
        if (_identifiers.Contains(text)) {
            return _identifiers[text];
        }
        else {
            var result = new IdentifierAccess(text);
            _identifiers.Add(result);
            return result;
        }
    }
}
}
