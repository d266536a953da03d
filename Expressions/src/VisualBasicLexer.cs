/*
 * Hand-written lexer for the parser's token types. Keywords ignore case as in VB, white space goes
 * to the hidden channel, and literal tokens keep the text the parser's Parse* helpers cut up:
 * dates (#...#), time spans (##...#) and strings with their delimiters, characters as "a"c,
 * numbers with their type suffix. A hex literal's text is only the digits and suffix after &H. The
 * first bad character ends the parse as a SyntaxError.
 */
using System;
using System.Collections.Generic;
using Antlr.Runtime;

namespace Expressions.VisualBasic {
internal class VisualBasicLexer : Lexer {
    private static readonly Dictionary<string, int> Keywords
        = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase) {
            { "And", VisualBasicParser.AND },
            { "AndAlso", VisualBasicParser.ANDALSO },
            { "CType", VisualBasicParser.CTYPE },
            { "DirectCast", VisualBasicParser.DIRECTCAST },
            { "False", VisualBasicParser.FALSE },
            { "IIf", VisualBasicParser.IIF },
            { "Is", VisualBasicParser.IS },
            { "Not", VisualBasicParser.NOT },
            { "Nothing", VisualBasicParser.NOTHING },
            { "Or", VisualBasicParser.OR },
            { "OrElse", VisualBasicParser.ORELSE },
            { "True", VisualBasicParser.TRUE },
            { "Xor", VisualBasicParser.XOR }
        };

    // Single-character operators in the order of the parser's T__33..T__41 literals.
    private const string Operators = "%&()*+,-/";

    public VisualBasicLexer(ICharStream input)
        : base(input) {
    }

    public override void mTokens() {
        int c = input.LA(1);

        if (Char.IsWhiteSpace((char)c)) {
            while (input.LA(1) != CharStreamConstants.EndOfFile &&
                Char.IsWhiteSpace((char)input.LA(1))) {
                input.Consume();
            }
            state.type = VisualBasicParser.WS;
            state.channel = TokenChannels.Hidden;
        }
        else if (Char.IsLetter((char)c) || c == '_') {
            while (IsLetterOrDigit(input.LA(1))) {
                input.Consume();
            }
            int keyword;
            state.type = Keywords.TryGetValue(Text, out keyword)
                ? keyword
                : VisualBasicParser.IDENTIFIER;
        }
        else if (IsDigit(c) || (c == '.' && IsDigit(input.LA(2)))) {
            Number();
        }
        else if (c == '&' && (input.LA(2) == 'H' || input.LA(2) == 'h') &&
            Uri.IsHexDigit((char)input.LA(3))) {
            input.Consume();
            input.Consume();
            int start = input.Index;
            while (Uri.IsHexDigit((char)input.LA(1))) {
                input.Consume();
            }
            ConsumeSuffix("lLiIsS", true);
            Text = input.Substring(start, input.Index - start);
            state.type = VisualBasicParser.HEX_LITERAL;
        }
        else if (c == '"') {
            input.Consume();
            while (input.LA(1) != '"' || input.LA(2) == '"') {
                if (input.LA(1) == CharStreamConstants.EndOfFile) {
                    throw new MismatchedTokenException('"', input);
                }
                if (input.LA(1) == '"') {
                    input.Consume();
                }
                input.Consume();
            }
            input.Consume();
            state.type = ConsumeSuffix("cC", false)
                ? VisualBasicParser.CHARACTER_LITERAL
                : VisualBasicParser.STRING_LITERAL;
        }
        else if (c == '#') {
            input.Consume();
            // A second '#' makes a time span; either kind ends at the next '#'.
            bool timeSpan = input.LA(1) == '#';
            if (timeSpan) {
                input.Consume();
            }
            while (input.LA(1) != '#') {
                if (input.LA(1) == CharStreamConstants.EndOfFile) {
                    throw new MismatchedTokenException('#', input);
                }
                input.Consume();
            }
            input.Consume();
            state.type = timeSpan
                ? VisualBasicParser.TIMESPAN_LITERAL
                : VisualBasicParser.DATETIME_LITERAL;
        }
        else {
            input.Consume();
            if (c == '.') {
                state.type = VisualBasicParser.DOT;
            }
            else if (c == '<' || c == '>') {
                // '<' 42, '<=' 43, '<>' 44, '>' 46, '>=' 47.
                state.type = c == '<' ? VisualBasicParser.T__42 : VisualBasicParser.T__46;
                if (input.LA(1) == '=' || (c == '<' && input.LA(1) == '>')) {
                    state.type += input.LA(1) == '=' ? 1 : 2;
                    input.Consume();
                }
            }
            else if (c == '=') {
                state.type = VisualBasicParser.T__45;
            }
            else if (c == '^') {
                state.type = VisualBasicParser.T__48;
            }
            else if (c >= 0 && Operators.IndexOf((char)c) >= 0) {
                state.type = VisualBasicParser.T__33 + Operators.IndexOf((char)c);
            }
            else {
                throw new NoViableAltException("", 0, 0, input);
            }
        }
    }

    /// <summary>
    /// Digits with an optional fraction and exponent. A whole number takes any suffix ParseDecimal
    /// knows (ul, ui, us, l, i, s, c, and f, r, d for floating point); a number with a fraction or
    /// exponent takes only f, r or d.
    /// </summary>
    private void Number() {
        int type = VisualBasicParser.DECIMAL_LITERAL;

        ConsumeDigits();
        if (input.LA(1) == '.' && IsDigit(input.LA(2))) {
            input.Consume();
            ConsumeDigits();
            type = VisualBasicParser.FLOATING_POINT_LITERAL;
        }
        if ((input.LA(1) == 'e' || input.LA(1) == 'E') && (
            IsDigit(input.LA(2)) ||
            ((input.LA(2) == '+' || input.LA(2) == '-') && IsDigit(input.LA(3))))) {
            input.Consume();
            input.Consume();
            ConsumeDigits();
            type = VisualBasicParser.FLOATING_POINT_LITERAL;
        }

        if (type == VisualBasicParser.FLOATING_POINT_LITERAL) {
            ConsumeSuffix("fFrRdD", false);
        }
        else {
            ConsumeSuffix("lLiIsScCfFrRdD", true);
        }
        state.type = type;
    }

    /// <summary>
    /// Consumes one suffix character from the list, after a 'u' when unsigned is allowed and the
    /// next character is l, i or s.
    /// </summary>
    private bool ConsumeSuffix(string suffixes, bool unsigned) {
        int next = input.LA(1);
        if (unsigned && (next == 'u' || next == 'U') && "lLiIsS".IndexOf((char)input.LA(2)) >= 0) {
            input.Consume();
            input.Consume();
            return true;
        }
        if (next >= 0 && suffixes.IndexOf((char)next) >= 0) {
            input.Consume();
            return true;
        }
        return false;
    }

    private void ConsumeDigits() {
        while (IsDigit(input.LA(1))) {
            input.Consume();
        }
    }

    private static bool IsDigit(int c) {
        return c >= '0' && c <= '9';
    }

    private static bool IsLetterOrDigit(int c) {
        return c != CharStreamConstants.EndOfFile && (Char.IsLetterOrDigit((char)c) || c == '_');
    }

    public override void ReportError(RecognitionException ex) {
        throw new ExpressionsException(
            "Compilation failed",
            ExpressionsExceptionType.SyntaxError,
            ex
        );
    }
}
}
