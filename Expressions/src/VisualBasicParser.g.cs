using System;
using System.Linq;
using System.Text;
using Antlr.Runtime;
using Expressions.Ast;


using Antlr.Runtime.Tree;

namespace Expressions.VisualBasic {
#pragma warning disable 168, 219
#pragma warning disable 162

[System.CodeDom.Compiler.GeneratedCode("ANTLR", "3.4.1.9004")]
[System.CLSCompliant(false)]
internal partial class VisualBasicParser : Parser
{
	internal static readonly string[] tokenNames = new string[] {
		"<invalid>", "<EOR>", "<DOWN>", "<UP>", "AND", "ANDALSO", "CHARACTER_LITERAL", "CTYPE", "DATETIME_LITERAL", "DECIMAL_LITERAL", "DIRECTCAST", "DOT", "Digits", "Exponent", "FALSE", "FLOATING_POINT_LITERAL", "FloatTypeSuffix", "HEX_LITERAL", "HexDigit", "IDENTIFIER", "IIF", "IS", "LETTER", "NOT", "NOTHING", "NumericTypeSuffix", "OR", "ORELSE", "STRING_LITERAL", "TIMESPAN_LITERAL", "TRUE", "WS", "XOR", "'%'", "'&'", "'('", "')'", "'*'", "'+'", "','", "'-'", "'/'", "'<'", "'<='", "'<>'", "'='", "'>'", "'>='", "'^'"
	};

	public const int EOF=-1;
	public const int AND=4;
	public const int ANDALSO=5;
	public const int CHARACTER_LITERAL=6;
	public const int CTYPE=7;
	public const int DATETIME_LITERAL=8;
	public const int DECIMAL_LITERAL=9;
	public const int DIRECTCAST=10;
	public const int DOT=11;
	public const int Digits=12;
	public const int Exponent=13;
	public const int FALSE=14;
	public const int FLOATING_POINT_LITERAL=15;
	public const int FloatTypeSuffix=16;
	public const int HEX_LITERAL=17;
	public const int HexDigit=18;
	public const int IDENTIFIER=19;
	public const int IIF=20;
	public const int IS=21;
	public const int LETTER=22;
	public const int NOT=23;
	public const int NOTHING=24;
	public const int NumericTypeSuffix=25;
	public const int OR=26;
	public const int ORELSE=27;
	public const int STRING_LITERAL=28;
	public const int TIMESPAN_LITERAL=29;
	public const int TRUE=30;
	public const int WS=31;
	public const int XOR=32;
	public const int T__33=33;
	public const int T__34=34;
	public const int T__35=35;
	public const int T__36=36;
	public const int T__37=37;
	public const int T__38=38;
	public const int T__39=39;
	public const int T__40=40;
	public const int T__41=41;
	public const int T__42=42;
	public const int T__43=43;
	public const int T__44=44;
	public const int T__45=45;
	public const int T__46=46;
	public const int T__47=47;
	public const int T__48=48;

	public VisualBasicParser(ITokenStream input)
		: this(input, new RecognizerSharedState())
	{
	}

	public VisualBasicParser(ITokenStream input, RecognizerSharedState state)
		: base(input, state)
	{
		this.TreeAdaptor = new CommonTreeAdaptor();
	}


	private ITreeAdaptor adaptor;
	public ITreeAdaptor TreeAdaptor
	{
		get {
			return this.adaptor;
		}
		set {
			this.adaptor = value;
		}
	}

	public override string[] TokenNames {
		get { return VisualBasicParser.tokenNames; }
	}

	public override string GrammarFileName {
		get { return "C:\\PELSALIA\\CMS_Dev\\PELSALIACommon\\LanbeVel\\VisualBasic\\VisualBasic.g"; }
	}



	#region Rules

	private sealed class prog_return : AstParserRuleReturnScope<CommonTree, CommonToken>
	{
		public Expressions.Ast.IAstNode value;
		public prog_return(VisualBasicParser grammar) { }
	};

	// $ANTLR start "prog"
	[GrammarRule("prog")]
	private VisualBasicParser.prog_return prog()
	{
		VisualBasicParser.prog_return retval = new VisualBasicParser.prog_return(this); ((ParserRuleReturnScope<Antlr.Runtime.CommonToken>)retval).Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		CommonToken EOF3=default(CommonToken);
		VisualBasicParser.expression_return expression2 =default(VisualBasicParser.expression_return);

		CommonTree EOF3_tree=null;

		try
		{
			root_0 = (CommonTree)adaptor.Nil();

			PushFollow(Follow._expression_in_prog97);
			expression2 = expression();
			PopFollow();

			adaptor.AddChild(root_0, expression2.Tree);

			retval.value = expression2 == null ? null : expression2.value;

			EOF3=(CommonToken)Match(input, EOF, Follow._EOF_in_prog101);
			EOF3_tree = (CommonTree)adaptor.Create(EOF3);
			adaptor.AddChild(root_0, EOF3_tree);

			retval.Stop = (CommonToken)input.LT(-1);

			retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
			adaptor.SetTokenBoundaries(retval.Tree, (IToken) retval.Start, (IToken) retval.Stop);
		}
		catch (RecognitionException)
		{
			throw;
		}
		return retval;
	}
	// $ANTLR end "prog"

	private sealed class expression_return : AstParserRuleReturnScope<CommonTree, CommonToken>
	{
		public Expressions.Ast.IAstNode value;
		public expression_return(VisualBasicParser grammar) { }
	};

	// $ANTLR start "expression"
	[GrammarRule("expression")]
	private VisualBasicParser.expression_return expression()
	{
		VisualBasicParser.expression_return retval = new VisualBasicParser.expression_return(this); ((ParserRuleReturnScope<Antlr.Runtime.CommonToken>)retval).Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		CommonToken OR5=default(CommonToken);
		CommonToken ORELSE7=default(CommonToken);
		VisualBasicParser.logical_xor_expression_return logical_xor_expression4 =default(VisualBasicParser.logical_xor_expression_return);
		VisualBasicParser.logical_xor_expression_return logical_xor_expression6 =default(VisualBasicParser.logical_xor_expression_return);
		VisualBasicParser.logical_xor_expression_return logical_xor_expression8 =default(VisualBasicParser.logical_xor_expression_return);

		CommonTree OR5_tree=null;
		CommonTree ORELSE7_tree=null;

		try
		{
			root_0 = (CommonTree)adaptor.Nil();

			PushFollow(Follow._logical_xor_expression_in_expression118);
			logical_xor_expression4 = logical_xor_expression();
			PopFollow();

			adaptor.AddChild(root_0, logical_xor_expression4.Tree);

			retval.value = logical_xor_expression4 == null ? null : logical_xor_expression4.value;

			while (true)
			{
				int alt1 = 3;
				int LA1_0 = input.LA(1);

				if ((LA1_0==OR))
				{
					alt1 = 1;
				}
				else if ((LA1_0==ORELSE))
				{
					alt1 = 2;
				}

				if (alt1 == 1)
				{
					OR5=(CommonToken)Match(input,OR,Follow._OR_in_expression126);
					OR5_tree = (CommonTree)adaptor.Create(OR5);
					adaptor.AddChild(root_0, OR5_tree);

					PushFollow(Follow._logical_xor_expression_in_expression130);
					logical_xor_expression6 = logical_xor_expression();
					PopFollow();

					adaptor.AddChild(root_0, logical_xor_expression6.Tree);

					retval.value = new Expressions.Ast.BinaryExpression( retval.value, logical_xor_expression6 == null ? null : logical_xor_expression6.value, ExpressionType.OrBoth);
				}
				else if (alt1 == 2)
				{
					ORELSE7=(CommonToken)Match(input,ORELSE,Follow._ORELSE_in_expression142);
					ORELSE7_tree = (CommonTree)adaptor.Create(ORELSE7);
					adaptor.AddChild(root_0, ORELSE7_tree);

					PushFollow(Follow._logical_xor_expression_in_expression146);
					logical_xor_expression8 = logical_xor_expression();
					PopFollow();

					adaptor.AddChild(root_0, logical_xor_expression8.Tree);

					retval.value = new Expressions.Ast.BinaryExpression( retval.value, logical_xor_expression8 == null ? null : logical_xor_expression8.value, ExpressionType.Or);
				}
				else
				{
					break;
				}
			}

			retval.Stop = (CommonToken)input.LT(-1);

			retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
			adaptor.SetTokenBoundaries(retval.Tree, (IToken) retval.Start, (IToken) retval.Stop);
		}
		catch (RecognitionException)
		{
			throw;
		}
		return retval;
	}
	// $ANTLR end "expression"

	private sealed class logical_xor_expression_return : AstParserRuleReturnScope<CommonTree, CommonToken>
	{
		public Expressions.Ast.IAstNode value;
		public logical_xor_expression_return(VisualBasicParser grammar) { }
	};

	// $ANTLR start "logical_xor_expression"
	[GrammarRule("logical_xor_expression")]
	private VisualBasicParser.logical_xor_expression_return logical_xor_expression()
	{
		VisualBasicParser.logical_xor_expression_return retval = new VisualBasicParser.logical_xor_expression_return(this); ((ParserRuleReturnScope<Antlr.Runtime.CommonToken>)retval).Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		CommonToken XOR10=default(CommonToken);
		VisualBasicParser.logical_and_expression_return logical_and_expression9 =default(VisualBasicParser.logical_and_expression_return);
		VisualBasicParser.logical_and_expression_return logical_and_expression11 =default(VisualBasicParser.logical_and_expression_return);

		CommonTree XOR10_tree=null;

		try
		{
			root_0 = (CommonTree)adaptor.Nil();

			PushFollow(Follow._logical_and_expression_in_logical_xor_expression174);
			logical_and_expression9 = logical_and_expression();
			PopFollow();

			adaptor.AddChild(root_0, logical_and_expression9.Tree);

			retval.value = logical_and_expression9 == null ? null : logical_and_expression9.value;

			while (true)
			{
				int alt2 = 2;
				int LA2_0 = input.LA(1);

				if ((LA2_0==XOR))
				{
					alt2 = 1;
				}

				if (alt2 != 1)
				{
					break;
				}

				XOR10=(CommonToken)Match(input,XOR,Follow._XOR_in_logical_xor_expression182);
				XOR10_tree = (CommonTree)adaptor.Create(XOR10);
				adaptor.AddChild(root_0, XOR10_tree);

				PushFollow(Follow._logical_and_expression_in_logical_xor_expression186);
				logical_and_expression11 = logical_and_expression();
				PopFollow();

				adaptor.AddChild(root_0, logical_and_expression11.Tree);

				retval.value = new Expressions.Ast.BinaryExpression( retval.value, logical_and_expression11 == null ? null : logical_and_expression11.value, ExpressionType.Xor);
			}

			retval.Stop = (CommonToken)input.LT(-1);

			retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
			adaptor.SetTokenBoundaries(retval.Tree, (IToken) retval.Start, (IToken) retval.Stop);
		}
		catch (RecognitionException)
		{
			throw;
		}
		return retval;
	}
	// $ANTLR end "logical_xor_expression"

	private sealed class logical_and_expression_return : AstParserRuleReturnScope<CommonTree, CommonToken>
	{
		public Expressions.Ast.IAstNode value;
		public logical_and_expression_return(VisualBasicParser grammar) { }
	};

	// $ANTLR start "logical_and_expression"
	[GrammarRule("logical_and_expression")]
	private VisualBasicParser.logical_and_expression_return logical_and_expression()
	{
		VisualBasicParser.logical_and_expression_return retval = new VisualBasicParser.logical_and_expression_return(this); ((ParserRuleReturnScope<Antlr.Runtime.CommonToken>)retval).Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		CommonToken AND13=default(CommonToken);
		CommonToken ANDALSO15=default(CommonToken);
		VisualBasicParser.unary_not_expression_return unary_not_expression12 =default(VisualBasicParser.unary_not_expression_return);
		VisualBasicParser.unary_not_expression_return unary_not_expression14 =default(VisualBasicParser.unary_not_expression_return);
		VisualBasicParser.unary_not_expression_return unary_not_expression16 =default(VisualBasicParser.unary_not_expression_return);

		CommonTree AND13_tree=null;
		CommonTree ANDALSO15_tree=null;

		try
		{
			root_0 = (CommonTree)adaptor.Nil();

			PushFollow(Follow._unary_not_expression_in_logical_and_expression214);
			unary_not_expression12 = unary_not_expression();
			PopFollow();

			adaptor.AddChild(root_0, unary_not_expression12.Tree);

			retval.value = unary_not_expression12 == null ? null : unary_not_expression12.value;

			while (true)
			{
				int alt3 = 3;
				int LA3_0 = input.LA(1);

				if ((LA3_0==AND))
				{
					alt3 = 1;
				}
				else if ((LA3_0==ANDALSO))
				{
					alt3 = 2;
				}

				if (alt3 == 1)
				{
					AND13=(CommonToken)Match(input,AND,Follow._AND_in_logical_and_expression222);
					AND13_tree = (CommonTree)adaptor.Create(AND13);
					adaptor.AddChild(root_0, AND13_tree);

					PushFollow(Follow._unary_not_expression_in_logical_and_expression226);
					unary_not_expression14 = unary_not_expression();
					PopFollow();

					adaptor.AddChild(root_0, unary_not_expression14.Tree);

					retval.value = new Expressions.Ast.BinaryExpression( retval.value, unary_not_expression14 == null ? null : unary_not_expression14.value, ExpressionType.AndBoth);
				}
				else if (alt3 == 2)
				{
					ANDALSO15=(CommonToken)Match(input,ANDALSO,Follow._ANDALSO_in_logical_and_expression238);
					ANDALSO15_tree = (CommonTree)adaptor.Create(ANDALSO15);
					adaptor.AddChild(root_0, ANDALSO15_tree);

					PushFollow(Follow._unary_not_expression_in_logical_and_expression242);
					unary_not_expression16 = unary_not_expression();
					PopFollow();

					adaptor.AddChild(root_0, unary_not_expression16.Tree);

					retval.value = new Expressions.Ast.BinaryExpression( retval.value, unary_not_expression16 == null ? null : unary_not_expression16.value, ExpressionType.And);
				}
				else
				{
					break;
				}
			}

			retval.Stop = (CommonToken)input.LT(-1);

			retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
			adaptor.SetTokenBoundaries(retval.Tree, (IToken) retval.Start, (IToken) retval.Stop);
		}
		catch (RecognitionException)
		{
			throw;
		}
		return retval;
	}
	// $ANTLR end "logical_and_expression"

	private sealed class unary_not_expression_return : AstParserRuleReturnScope<CommonTree, CommonToken>
	{
		public Expressions.Ast.IAstNode value;
		public unary_not_expression_return(VisualBasicParser grammar) { }
	};

	// $ANTLR start "unary_not_expression"
	[GrammarRule("unary_not_expression")]
	private VisualBasicParser.unary_not_expression_return unary_not_expression()
	{
		VisualBasicParser.unary_not_expression_return retval = new VisualBasicParser.unary_not_expression_return(this); ((ParserRuleReturnScope<Antlr.Runtime.CommonToken>)retval).Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		CommonToken NOT19=default(CommonToken);
		VisualBasicParser.equality_expression_return equality_expression17 =default(VisualBasicParser.equality_expression_return);
		VisualBasicParser.unary_not_expression_return unary_not_expression20 =default(VisualBasicParser.unary_not_expression_return);

		CommonTree NOT19_tree=null;

		try
		{
			int alt4 = 2;
			int LA4_0 = input.LA(1);

			if (((LA4_0 >= CHARACTER_LITERAL && LA4_0 <= DIRECTCAST)||(LA4_0 >= FALSE && LA4_0 <= FLOATING_POINT_LITERAL)||LA4_0==HEX_LITERAL||(LA4_0 >= IDENTIFIER && LA4_0 <= IIF)||LA4_0==NOTHING||(LA4_0 >= STRING_LITERAL && LA4_0 <= TRUE)||LA4_0==35||LA4_0==38||LA4_0==40))
			{
				alt4 = 1;
			}
			else if ((LA4_0==NOT))
			{
				alt4 = 2;
			}
			else
			{
				NoViableAltException nvae_d4s0 =
					new NoViableAltException("", 4, 0, input, 1);

				throw nvae_d4s0;
			}

			switch (alt4)
			{
			case 1:
				{
				root_0 = (CommonTree)adaptor.Nil();

				PushFollow(Follow._equality_expression_in_unary_not_expression270);
				equality_expression17 = equality_expression();
				PopFollow();

				adaptor.AddChild(root_0, equality_expression17.Tree);

				retval.value = equality_expression17 == null ? null : equality_expression17.value;
				}
				break;
			case 2:
				{
				root_0 = (CommonTree)adaptor.Nil();

				NOT19=(CommonToken)Match(input,NOT,Follow._NOT_in_unary_not_expression277);
				NOT19_tree = (CommonTree)adaptor.Create(NOT19);
				adaptor.AddChild(root_0, NOT19_tree);

				PushFollow(Follow._unary_not_expression_in_unary_not_expression281);
				unary_not_expression20 = unary_not_expression();
				PopFollow();

				adaptor.AddChild(root_0, unary_not_expression20.Tree);

				retval.value = new Expressions.Ast.UnaryExpression( unary_not_expression20 == null ? null : unary_not_expression20.value, ExpressionType.Not);
				}
				break;
			}

			retval.Stop = (CommonToken)input.LT(-1);

			retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
			adaptor.SetTokenBoundaries(retval.Tree, (IToken) retval.Start, (IToken) retval.Stop);
		}
		catch (RecognitionException)
		{
			throw;
		}
		return retval;
	}
	// $ANTLR end "unary_not_expression"

	private sealed class equality_expression_return : AstParserRuleReturnScope<CommonTree, CommonToken>
	{
		public Expressions.Ast.IAstNode value;
		public equality_expression_return(VisualBasicParser grammar) { }
	};

	// $ANTLR start "equality_expression"
	[GrammarRule("equality_expression")]
	private VisualBasicParser.equality_expression_return equality_expression()
	{
		VisualBasicParser.equality_expression_return retval = new VisualBasicParser.equality_expression_return(this); ((ParserRuleReturnScope<Antlr.Runtime.CommonToken>)retval).Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		CommonToken char_literal23=default(CommonToken);
		CommonToken string_literal25=default(CommonToken);
		CommonToken IS27=default(CommonToken);
		VisualBasicParser.relational_expression_return relational_expression21 =default(VisualBasicParser.relational_expression_return);
		VisualBasicParser.relational_expression_return relational_expression24 =default(VisualBasicParser.relational_expression_return);
		VisualBasicParser.relational_expression_return relational_expression26 =default(VisualBasicParser.relational_expression_return);
		VisualBasicParser.relational_expression_return relational_expression28 =default(VisualBasicParser.relational_expression_return);

		CommonTree char_literal23_tree=null;
		CommonTree string_literal25_tree=null;
		CommonTree IS27_tree=null;

		try
		{
			root_0 = (CommonTree)adaptor.Nil();

			PushFollow(Follow._relational_expression_in_equality_expression300);
			relational_expression21 = relational_expression();
			PopFollow();

			adaptor.AddChild(root_0, relational_expression21.Tree);

			retval.value = relational_expression21 == null ? null : relational_expression21.value;

			while (true)
			{
				int alt6 = 2;
				int LA6_0 = input.LA(1);

				if ((LA6_0==IS||(LA6_0 >= 44 && LA6_0 <= 45)))
				{
					alt6 = 1;
				}

				if (alt6 != 1)
				{
					break;
				}

				int alt5 = 3;
				switch (input.LA(1))
				{
				case 45:
					alt5 = 1;
					break;
				case 44:
					alt5 = 2;
					break;
				case IS:
					alt5 = 3;
					break;
				default:
					{
						NoViableAltException nvae_d5s0 =
							new NoViableAltException("", 5, 0, input, 1);

						throw nvae_d5s0;
					}
				}

				switch (alt5)
				{
				case 1:
					{
					char_literal23=(CommonToken)Match(input,45,Follow._45_in_equality_expression313);
					char_literal23_tree = (CommonTree)adaptor.Create(char_literal23);
					adaptor.AddChild(root_0, char_literal23_tree);

					PushFollow(Follow._relational_expression_in_equality_expression317);
					relational_expression24 = relational_expression();
					PopFollow();

					adaptor.AddChild(root_0, relational_expression24.Tree);

					retval.value = new Expressions.Ast.BinaryExpression( retval.value, relational_expression24 == null ? null : relational_expression24.value, ExpressionType.Compares);
					}
					break;
				case 2:
					{
					string_literal25=(CommonToken)Match(input,44,Follow._44_in_equality_expression326);
					string_literal25_tree = (CommonTree)adaptor.Create(string_literal25);
					adaptor.AddChild(root_0, string_literal25_tree);

					PushFollow(Follow._relational_expression_in_equality_expression330);
					relational_expression26 = relational_expression();
					PopFollow();

					adaptor.AddChild(root_0, relational_expression26.Tree);

					retval.value = new Expressions.Ast.BinaryExpression( retval.value, relational_expression26 == null ? null : relational_expression26.value, ExpressionType.NotCompares);
					}
					break;
				case 3:
					{
					IS27=(CommonToken)Match(input,IS,Follow._IS_in_equality_expression339);
					IS27_tree = (CommonTree)adaptor.Create(IS27);
					adaptor.AddChild(root_0, IS27_tree);

					PushFollow(Follow._relational_expression_in_equality_expression343);
					relational_expression28 = relational_expression();
					PopFollow();

					adaptor.AddChild(root_0, relational_expression28.Tree);

					retval.value = new Expressions.Ast.BinaryExpression( retval.value, relational_expression28 == null ? null : relational_expression28.value, ExpressionType.Equals);
					}
					break;
				}
			}

			retval.Stop = (CommonToken)input.LT(-1);

			retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
			adaptor.SetTokenBoundaries(retval.Tree, (IToken) retval.Start, (IToken) retval.Stop);
		}
		catch (RecognitionException)
		{
			throw;
		}
		return retval;
	}
	// $ANTLR end "equality_expression"

	private sealed class relational_expression_return : AstParserRuleReturnScope<CommonTree, CommonToken>
	{
		public Expressions.Ast.IAstNode value;
		public relational_expression_return(VisualBasicParser grammar) { }
	};

	// $ANTLR start "relational_expression"
	[GrammarRule("relational_expression")]
	private VisualBasicParser.relational_expression_return relational_expression()
	{
		VisualBasicParser.relational_expression_return retval = new VisualBasicParser.relational_expression_return(this); ((ParserRuleReturnScope<Antlr.Runtime.CommonToken>)retval).Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		CommonToken char_literal29=default(CommonToken);
		CommonToken char_literal31=default(CommonToken);
		CommonToken string_literal33=default(CommonToken);
		CommonToken string_literal35=default(CommonToken);
		VisualBasicParser.additive_expression_return additive_expression30 =default(VisualBasicParser.additive_expression_return);
		VisualBasicParser.additive_expression_return additive_expression32 =default(VisualBasicParser.additive_expression_return);
		VisualBasicParser.additive_expression_return additive_expression34 =default(VisualBasicParser.additive_expression_return);
		VisualBasicParser.additive_expression_return additive_expression36 =default(VisualBasicParser.additive_expression_return);
		VisualBasicParser.additive_expression_return additive_expression37 =default(VisualBasicParser.additive_expression_return);

		CommonTree char_literal29_tree=null;
		CommonTree char_literal31_tree=null;
		CommonTree string_literal33_tree=null;
		CommonTree string_literal35_tree=null;

		try
		{
			root_0 = (CommonTree)adaptor.Nil();

			PushFollow(Follow._additive_expression_in_relational_expression372);
			additive_expression30 = additive_expression();
			PopFollow();

			adaptor.AddChild(root_0, additive_expression30.Tree);

			retval.value = additive_expression30 == null ? null : additive_expression30.value;

			while (true)
			{
				int alt8 = 2;
				int LA8_0 = input.LA(1);

				if (((LA8_0 >= 42 && LA8_0 <= 43)||(LA8_0 >= 46 && LA8_0 <= 47)))
				{
					alt8 = 1;
				}

				if (alt8 != 1)
				{
					break;
				}

				int alt7 = 4;
				switch (input.LA(1))
				{
				case 42:
					alt7 = 1;
					break;
				case 46:
					alt7 = 2;
					break;
				case 43:
					alt7 = 3;
					break;
				case 47:
					alt7 = 4;
					break;
				default:
					{
						NoViableAltException nvae_d7s0 =
							new NoViableAltException("", 7, 0, input, 1);

						throw nvae_d7s0;
					}
				}

				switch (alt7)
				{
				case 1:
					{
					char_literal29=(CommonToken)Match(input,42,Follow._42_in_relational_expression385);
					char_literal29_tree = (CommonTree)adaptor.Create(char_literal29);
					adaptor.AddChild(root_0, char_literal29_tree);

					PushFollow(Follow._additive_expression_in_relational_expression389);
					additive_expression32 = additive_expression();
					PopFollow();

					adaptor.AddChild(root_0, additive_expression32.Tree);

					retval.value = new Expressions.Ast.BinaryExpression( retval.value, additive_expression32 == null ? null : additive_expression32.value, ExpressionType.Less);
					}
					break;
				case 2:
					{
					char_literal31=(CommonToken)Match(input,46,Follow._46_in_relational_expression398);
					char_literal31_tree = (CommonTree)adaptor.Create(char_literal31);
					adaptor.AddChild(root_0, char_literal31_tree);

					PushFollow(Follow._additive_expression_in_relational_expression402);
					additive_expression34 = additive_expression();
					PopFollow();

					adaptor.AddChild(root_0, additive_expression34.Tree);

					retval.value = new Expressions.Ast.BinaryExpression( retval.value, additive_expression34 == null ? null : additive_expression34.value, ExpressionType.Greater);
					}
					break;
				case 3:
					{
					string_literal33=(CommonToken)Match(input,43,Follow._43_in_relational_expression411);
					string_literal33_tree = (CommonTree)adaptor.Create(string_literal33);
					adaptor.AddChild(root_0, string_literal33_tree);

					PushFollow(Follow._additive_expression_in_relational_expression415);
					additive_expression36 = additive_expression();
					PopFollow();

					adaptor.AddChild(root_0, additive_expression36.Tree);

					retval.value = new Expressions.Ast.BinaryExpression( retval.value, additive_expression36 == null ? null : additive_expression36.value, ExpressionType.LessOrEquals);
					}
					break;
				case 4:
					{
					string_literal35=(CommonToken)Match(input,47,Follow._47_in_relational_expression424);
					string_literal35_tree = (CommonTree)adaptor.Create(string_literal35);
					adaptor.AddChild(root_0, string_literal35_tree);

					PushFollow(Follow._additive_expression_in_relational_expression428);
					additive_expression37 = additive_expression();
					PopFollow();

					adaptor.AddChild(root_0, additive_expression37.Tree);

					retval.value = new Expressions.Ast.BinaryExpression( retval.value, additive_expression37 == null ? null : additive_expression37.value, ExpressionType.GreaterOrEquals);
					}
					break;
				}
			}

			retval.Stop = (CommonToken)input.LT(-1);

			retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
			adaptor.SetTokenBoundaries(retval.Tree, (IToken) retval.Start, (IToken) retval.Stop);
		}
		catch (RecognitionException)
		{
			throw;
		}
		return retval;
	}
	// $ANTLR end "relational_expression"

	private sealed class additive_expression_return : AstParserRuleReturnScope<CommonTree, CommonToken>
	{
		public Expressions.Ast.IAstNode value;
		public additive_expression_return(VisualBasicParser grammar) { }
	};

	// $ANTLR start "additive_expression"
	[GrammarRule("additive_expression")]
	private VisualBasicParser.additive_expression_return additive_expression()
	{
		VisualBasicParser.additive_expression_return retval = new VisualBasicParser.additive_expression_return(this); ((ParserRuleReturnScope<Antlr.Runtime.CommonToken>)retval).Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		CommonToken char_literal39=default(CommonToken);
		CommonToken char_literal41=default(CommonToken);
		CommonToken char_literal43=default(CommonToken);
		VisualBasicParser.multiplicative_expression_return multiplicative_expression38 =default(VisualBasicParser.multiplicative_expression_return);
		VisualBasicParser.multiplicative_expression_return multiplicative_expression40 =default(VisualBasicParser.multiplicative_expression_return);
		VisualBasicParser.multiplicative_expression_return multiplicative_expression42 =default(VisualBasicParser.multiplicative_expression_return);
		VisualBasicParser.multiplicative_expression_return multiplicative_expression44 =default(VisualBasicParser.multiplicative_expression_return);

		CommonTree char_literal39_tree=null;
		CommonTree char_literal41_tree=null;
		CommonTree char_literal43_tree=null;

		try
		{
			root_0 = (CommonTree)adaptor.Nil();

			PushFollow(Follow._multiplicative_expression_in_additive_expression457);
			multiplicative_expression38 = multiplicative_expression();
			PopFollow();

			adaptor.AddChild(root_0, multiplicative_expression38.Tree);

			retval.value = multiplicative_expression38 == null ? null : multiplicative_expression38.value;

			while (true)
			{
				int alt9 = 4;
				switch (input.LA(1))
				{
				case 38:
					alt9 = 1;
					break;
				case 40:
					alt9 = 2;
					break;
				case 34:
					alt9 = 3;
					break;
				}

				if (alt9 == 1)
				{
					char_literal39=(CommonToken)Match(input,38,Follow._38_in_additive_expression465);
					char_literal39_tree = (CommonTree)adaptor.Create(char_literal39);
					adaptor.AddChild(root_0, char_literal39_tree);

					PushFollow(Follow._multiplicative_expression_in_additive_expression469);
					multiplicative_expression40 = multiplicative_expression();
					PopFollow();

					adaptor.AddChild(root_0, multiplicative_expression40.Tree);

					retval.value = new Expressions.Ast.BinaryExpression( retval.value, multiplicative_expression40 == null ? null : multiplicative_expression40.value, ExpressionType.Add);
				}
				else if (alt9 == 2)
				{
					char_literal41=(CommonToken)Match(input,40,Follow._40_in_additive_expression477);
					char_literal41_tree = (CommonTree)adaptor.Create(char_literal41);
					adaptor.AddChild(root_0, char_literal41_tree);

					PushFollow(Follow._multiplicative_expression_in_additive_expression481);
					multiplicative_expression42 = multiplicative_expression();
					PopFollow();

					adaptor.AddChild(root_0, multiplicative_expression42.Tree);

					retval.value = new Expressions.Ast.BinaryExpression( retval.value, multiplicative_expression42 == null ? null : multiplicative_expression42.value, ExpressionType.Subtract);
				}
				else if (alt9 == 3)
				{
					char_literal43=(CommonToken)Match(input,34,Follow._34_in_additive_expression489);
					char_literal43_tree = (CommonTree)adaptor.Create(char_literal43);
					adaptor.AddChild(root_0, char_literal43_tree);

					PushFollow(Follow._multiplicative_expression_in_additive_expression493);
					multiplicative_expression44 = multiplicative_expression();
					PopFollow();

					adaptor.AddChild(root_0, multiplicative_expression44.Tree);

					retval.value = new Expressions.Ast.BinaryExpression( retval.value, multiplicative_expression44 == null ? null : multiplicative_expression44.value, ExpressionType.Concat);
				}
				else
				{
					break;
				}
			}

			retval.Stop = (CommonToken)input.LT(-1);

			retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
			adaptor.SetTokenBoundaries(retval.Tree, (IToken) retval.Start, (IToken) retval.Stop);
		}
		catch (RecognitionException)
		{
			throw;
		}
		return retval;
	}
	// $ANTLR end "additive_expression"

	private sealed class multiplicative_expression_return : AstParserRuleReturnScope<CommonTree, CommonToken>
	{
		public Expressions.Ast.IAstNode value;
		public multiplicative_expression_return(VisualBasicParser grammar) { }
	};

	// $ANTLR start "multiplicative_expression"
	[GrammarRule("multiplicative_expression")]
	private VisualBasicParser.multiplicative_expression_return multiplicative_expression()
	{
		VisualBasicParser.multiplicative_expression_return retval = new VisualBasicParser.multiplicative_expression_return(this); ((ParserRuleReturnScope<Antlr.Runtime.CommonToken>)retval).Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		CommonToken char_literal45=default(CommonToken);
		CommonToken char_literal47=default(CommonToken);
		CommonToken char_literal49=default(CommonToken);
		VisualBasicParser.power_expression_return power_expression46 =default(VisualBasicParser.power_expression_return);
		VisualBasicParser.power_expression_return power_expression48 =default(VisualBasicParser.power_expression_return);
		VisualBasicParser.power_expression_return power_expression50 =default(VisualBasicParser.power_expression_return);
		VisualBasicParser.power_expression_return power_expression51 =default(VisualBasicParser.power_expression_return);

		CommonTree char_literal45_tree=null;
		CommonTree char_literal47_tree=null;
		CommonTree char_literal49_tree=null;

		try
		{
			root_0 = (CommonTree)adaptor.Nil();

			PushFollow(Follow._power_expression_in_multiplicative_expression517);
			power_expression46 = power_expression();
			PopFollow();

			adaptor.AddChild(root_0, power_expression46.Tree);

			retval.value = power_expression46 == null ? null : power_expression46.value;

			while (true)
			{
				int alt10 = 4;
				switch (input.LA(1))
				{
				case 33:
					alt10 = 3;
					break;
				case 37:
					alt10 = 1;
					break;
				case 41:
					alt10 = 2;
					break;
				}

				if (alt10 == 1)
				{
					char_literal45=(CommonToken)Match(input,37,Follow._37_in_multiplicative_expression525);
					char_literal45_tree = (CommonTree)adaptor.Create(char_literal45);
					adaptor.AddChild(root_0, char_literal45_tree);

					PushFollow(Follow._power_expression_in_multiplicative_expression529);
					power_expression48 = power_expression();
					PopFollow();

					adaptor.AddChild(root_0, power_expression48.Tree);

					retval.value = new Expressions.Ast.BinaryExpression( retval.value, power_expression48 == null ? null : power_expression48.value, ExpressionType.Multiply);
				}
				else if (alt10 == 2)
				{
					char_literal47=(CommonToken)Match(input,41,Follow._41_in_multiplicative_expression537);
					char_literal47_tree = (CommonTree)adaptor.Create(char_literal47);
					adaptor.AddChild(root_0, char_literal47_tree);

					PushFollow(Follow._power_expression_in_multiplicative_expression541);
					power_expression50 = power_expression();
					PopFollow();

					adaptor.AddChild(root_0, power_expression50.Tree);

					retval.value = new Expressions.Ast.BinaryExpression( retval.value, power_expression50 == null ? null : power_expression50.value, ExpressionType.Divide);
				}
				else if (alt10 == 3)
				{
					char_literal49=(CommonToken)Match(input,33,Follow._33_in_multiplicative_expression549);
					char_literal49_tree = (CommonTree)adaptor.Create(char_literal49);
					adaptor.AddChild(root_0, char_literal49_tree);

					PushFollow(Follow._power_expression_in_multiplicative_expression553);
					power_expression51 = power_expression();
					PopFollow();

					adaptor.AddChild(root_0, power_expression51.Tree);

					retval.value = new Expressions.Ast.BinaryExpression( retval.value, power_expression51 == null ? null : power_expression51.value, ExpressionType.Modulo);
				}
				else
				{
					break;
				}
			}

			retval.Stop = (CommonToken)input.LT(-1);

			retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
			adaptor.SetTokenBoundaries(retval.Tree, (IToken) retval.Start, (IToken) retval.Stop);
		}
		catch (RecognitionException)
		{
			throw;
		}
		return retval;
	}
	// $ANTLR end "multiplicative_expression"

	private sealed class power_expression_return : AstParserRuleReturnScope<CommonTree, CommonToken>
	{
		public Expressions.Ast.IAstNode value;
		public power_expression_return(VisualBasicParser grammar) { }
	};

	// $ANTLR start "power_expression"
	[GrammarRule("power_expression")]
	private VisualBasicParser.power_expression_return power_expression()
	{
		VisualBasicParser.power_expression_return retval = new VisualBasicParser.power_expression_return(this); ((ParserRuleReturnScope<Antlr.Runtime.CommonToken>)retval).Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		CommonToken char_literal53=default(CommonToken);
		VisualBasicParser.cast_expression_return cast_expression52 =default(VisualBasicParser.cast_expression_return);
		VisualBasicParser.cast_expression_return cast_expression54 =default(VisualBasicParser.cast_expression_return);

		CommonTree char_literal53_tree=null;

		try
		{
			root_0 = (CommonTree)adaptor.Nil();

			PushFollow(Follow._cast_expression_in_power_expression577);
			cast_expression52 = cast_expression();
			PopFollow();

			adaptor.AddChild(root_0, cast_expression52.Tree);

			retval.value = cast_expression52 == null ? null : cast_expression52.value;

			while (true)
			{
				int alt11 = 2;
				int LA11_0 = input.LA(1);

				if ((LA11_0==48))
				{
					alt11 = 1;
				}

				if (alt11 != 1)
				{
					break;
				}

				char_literal53=(CommonToken)Match(input,48,Follow._48_in_power_expression585);
				char_literal53_tree = (CommonTree)adaptor.Create(char_literal53);
				adaptor.AddChild(root_0, char_literal53_tree);

				PushFollow(Follow._cast_expression_in_power_expression589);
				cast_expression54 = cast_expression();
				PopFollow();

				adaptor.AddChild(root_0, cast_expression54.Tree);

				retval.value = new Expressions.Ast.BinaryExpression( retval.value, cast_expression54 == null ? null : cast_expression54.value, ExpressionType.Power);
			}

			retval.Stop = (CommonToken)input.LT(-1);

			retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
			adaptor.SetTokenBoundaries(retval.Tree, (IToken) retval.Start, (IToken) retval.Stop);
		}
		catch (RecognitionException)
		{
			throw;
		}
		return retval;
	}
	// $ANTLR end "power_expression"

	private sealed class cast_expression_return : AstParserRuleReturnScope<CommonTree, CommonToken>
	{
		public Expressions.Ast.IAstNode value;
		public cast_expression_return(VisualBasicParser grammar) { }
	};

	// $ANTLR start "cast_expression"
	[GrammarRule("cast_expression")]
	private VisualBasicParser.cast_expression_return cast_expression()
	{
		VisualBasicParser.cast_expression_return retval = new VisualBasicParser.cast_expression_return(this); ((ParserRuleReturnScope<Antlr.Runtime.CommonToken>)retval).Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		CommonToken CTYPE55=default(CommonToken);
		CommonToken char_literal56=default(CommonToken);
		CommonToken char_literal58=default(CommonToken);
		CommonToken char_literal60=default(CommonToken);
		CommonToken DIRECTCAST63=default(CommonToken);
		CommonToken char_literal64=default(CommonToken);
		CommonToken char_literal66=default(CommonToken);
		CommonToken char_literal68=default(CommonToken);
		VisualBasicParser.expression_return expression57 =default(VisualBasicParser.expression_return);
		VisualBasicParser.type_expression_return type_expression59 =default(VisualBasicParser.type_expression_return);
		VisualBasicParser.expression_return expression65 =default(VisualBasicParser.expression_return);
		VisualBasicParser.type_expression_return type_expression67 =default(VisualBasicParser.type_expression_return);
		VisualBasicParser.if_expression_return if_expression69 =default(VisualBasicParser.if_expression_return);

		CommonTree CTYPE55_tree=null;
		CommonTree char_literal56_tree=null;
		CommonTree char_literal58_tree=null;
		CommonTree char_literal60_tree=null;
		CommonTree DIRECTCAST63_tree=null;
		CommonTree char_literal64_tree=null;
		CommonTree char_literal66_tree=null;
		CommonTree char_literal68_tree=null;

		try
		{
			int alt12 = 3;
			switch (input.LA(1))
			{
			case CTYPE:
				{
				alt12 = 1;
				}
				break;
			case DIRECTCAST:
				{
				alt12 = 2;
				}
				break;
			case 35:
			case 38:
			case 40:
			case CHARACTER_LITERAL:
			case DATETIME_LITERAL:
			case DECIMAL_LITERAL:
			case FALSE:
			case FLOATING_POINT_LITERAL:
			case HEX_LITERAL:
			case IDENTIFIER:
			case IIF:
			case NOTHING:
			case STRING_LITERAL:
			case TIMESPAN_LITERAL:
			case TRUE:
				{
				alt12 = 3;
				}
				break;
			default:
				{
					NoViableAltException nvae_d12s0 =
						new NoViableAltException("", 12, 0, input, 1);

					throw nvae_d12s0;
				}
			}

			switch (alt12)
			{
			case 1:
				{
				root_0 = (CommonTree)adaptor.Nil();

				CTYPE55=(CommonToken)Match(input,CTYPE,Follow._CTYPE_in_cast_expression611);
				CTYPE55_tree = (CommonTree)adaptor.Create(CTYPE55);
				adaptor.AddChild(root_0, CTYPE55_tree);

				char_literal56=(CommonToken)Match(input,35,Follow._35_in_cast_expression613);
				char_literal56_tree = (CommonTree)adaptor.Create(char_literal56);
				adaptor.AddChild(root_0, char_literal56_tree);

				PushFollow(Follow._expression_in_cast_expression617);
				expression57 = expression();
				PopFollow();

				adaptor.AddChild(root_0, expression57.Tree);

				char_literal58=(CommonToken)Match(input,39,Follow._39_in_cast_expression619);
				char_literal58_tree = (CommonTree)adaptor.Create(char_literal58);
				adaptor.AddChild(root_0, char_literal58_tree);

				PushFollow(Follow._type_expression_in_cast_expression623);
				type_expression59 = type_expression();
				PopFollow();

				adaptor.AddChild(root_0, type_expression59.Tree);

				char_literal60=(CommonToken)Match(input,36,Follow._36_in_cast_expression625);
				char_literal60_tree = (CommonTree)adaptor.Create(char_literal60);
				adaptor.AddChild(root_0, char_literal60_tree);

				retval.value = new Expressions.Ast.Cast( expression57 == null ? null : expression57.value, type_expression59 == null ? null : type_expression59.value, CastType.Convert);
				}
				break;
			case 2:
				{
				root_0 = (CommonTree)adaptor.Nil();

				DIRECTCAST63=(CommonToken)Match(input,DIRECTCAST,Follow._DIRECTCAST_in_cast_expression632);
				DIRECTCAST63_tree = (CommonTree)adaptor.Create(DIRECTCAST63);
				adaptor.AddChild(root_0, DIRECTCAST63_tree);

				char_literal64=(CommonToken)Match(input,35,Follow._35_in_cast_expression634);
				char_literal64_tree = (CommonTree)adaptor.Create(char_literal64);
				adaptor.AddChild(root_0, char_literal64_tree);

				PushFollow(Follow._expression_in_cast_expression638);
				expression65 = expression();
				PopFollow();

				adaptor.AddChild(root_0, expression65.Tree);

				char_literal66=(CommonToken)Match(input,39,Follow._39_in_cast_expression640);
				char_literal66_tree = (CommonTree)adaptor.Create(char_literal66);
				adaptor.AddChild(root_0, char_literal66_tree);

				PushFollow(Follow._type_expression_in_cast_expression644);
				type_expression67 = type_expression();
				PopFollow();

				adaptor.AddChild(root_0, type_expression67.Tree);

				char_literal68=(CommonToken)Match(input,36,Follow._36_in_cast_expression646);
				char_literal68_tree = (CommonTree)adaptor.Create(char_literal68);
				adaptor.AddChild(root_0, char_literal68_tree);

				retval.value = new Expressions.Ast.Cast( expression65 == null ? null : expression65.value, type_expression67 == null ? null : type_expression67.value, CastType.Cast);
				}
				break;
			case 3:
				{
				root_0 = (CommonTree)adaptor.Nil();

				PushFollow(Follow._if_expression_in_cast_expression655);
				if_expression69 = if_expression();
				PopFollow();

				adaptor.AddChild(root_0, if_expression69.Tree);

				retval.value = if_expression69 == null ? null : if_expression69.value;
				}
				break;
			}

			retval.Stop = (CommonToken)input.LT(-1);

			retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
			adaptor.SetTokenBoundaries(retval.Tree, (IToken) retval.Start, (IToken) retval.Stop);
		}
		catch (RecognitionException)
		{
			throw;
		}
		return retval;
	}
	// $ANTLR end "cast_expression"

	private sealed class type_expression_return : AstParserRuleReturnScope<CommonTree, CommonToken>
	{
		public Expressions.Ast.TypeIdentifier value;
		public type_expression_return(VisualBasicParser grammar) { }
	};

	// $ANTLR start "type_expression"
	[GrammarRule("type_expression")]
	private VisualBasicParser.type_expression_return type_expression()
	{
		VisualBasicParser.type_expression_return retval = new VisualBasicParser.type_expression_return(this); ((ParserRuleReturnScope<Antlr.Runtime.CommonToken>)retval).Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		CommonToken char_literal71=default(CommonToken);
		CommonToken char_literal74=default(CommonToken);
		CommonToken char_literal75=default(CommonToken);
		VisualBasicParser.type_identifier_return type_identifier70 =default(VisualBasicParser.type_identifier_return);

		CommonTree char_literal71_tree=null;
		CommonTree char_literal74_tree=null;
		CommonTree char_literal75_tree=null;

		try
		{
			root_0 = (CommonTree)adaptor.Nil();

			PushFollow(Follow._type_identifier_in_type_expression674);
			type_identifier70 = type_identifier();
			PopFollow();

			adaptor.AddChild(root_0, type_identifier70.Tree);

			retval.value = new Expressions.Ast.TypeIdentifier( type_identifier70 == null ? null : type_identifier70.value, 0);

			int alt14 = 2;
			int LA14_0 = input.LA(1);

			if ((LA14_0==35))
			{
				alt14 = 1;
			}

			switch (alt14)
			{
			case 1:
				{
				char_literal71=(CommonToken)Match(input,35,Follow._35_in_type_expression685);
				char_literal71_tree = (CommonTree)adaptor.Create(char_literal71);
				adaptor.AddChild(root_0, char_literal71_tree);

				retval.value = new Expressions.Ast.TypeIdentifier( retval.value.Name, 1);

				while (true)
				{
					int alt13 = 2;
					int LA13_0 = input.LA(1);

					if ((LA13_0==39))
					{
						alt13 = 1;
					}

					if (alt13 != 1)
					{
						break;
					}

					char_literal74=(CommonToken)Match(input,39,Follow._39_in_type_expression695);
					char_literal74_tree = (CommonTree)adaptor.Create(char_literal74);
					adaptor.AddChild(root_0, char_literal74_tree);

					retval.value = new Expressions.Ast.TypeIdentifier( retval.value.Name, retval.value.ArrayIndex + 1);
				}

				char_literal75=(CommonToken)Match(input,36,Follow._36_in_type_expression709);
				char_literal75_tree = (CommonTree)adaptor.Create(char_literal75);
				adaptor.AddChild(root_0, char_literal75_tree);
				}
				break;
			}

			retval.Stop = (CommonToken)input.LT(-1);

			retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
			adaptor.SetTokenBoundaries(retval.Tree, (IToken) retval.Start, (IToken) retval.Stop);
		}
		catch (RecognitionException)
		{
			throw;
		}
		return retval;
	}
	// $ANTLR end "type_expression"

	private sealed class type_identifier_return : AstParserRuleReturnScope<CommonTree, CommonToken>
	{
		public string value;
		public type_identifier_return(VisualBasicParser grammar) { }
	};

	// $ANTLR start "type_identifier"
	[GrammarRule("type_identifier")]
	private VisualBasicParser.type_identifier_return type_identifier()
	{
		VisualBasicParser.type_identifier_return retval = new VisualBasicParser.type_identifier_return(this); ((ParserRuleReturnScope<Antlr.Runtime.CommonToken>)retval).Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		CommonToken id=default(CommonToken);
		CommonToken DOT76=default(CommonToken);
		CommonToken IDENTIFIER77=default(CommonToken);

		CommonTree id_tree=null;
		CommonTree DOT76_tree=null;
		CommonTree IDENTIFIER77_tree=null;

		try
		{
			root_0 = (CommonTree)adaptor.Nil();

			id=(CommonToken)Match(input,IDENTIFIER,Follow._IDENTIFIER_in_type_identifier731);
			id_tree = (CommonTree)adaptor.Create(id);
			adaptor.AddChild(root_0, id_tree);

			retval.value = id == null ? null : id.Text;

			while (true)
			{
				int alt15 = 2;
				int LA15_0 = input.LA(1);

				if ((LA15_0==DOT))
				{
					alt15 = 1;
				}

				if (alt15 != 1)
				{
					break;
				}

				DOT76=(CommonToken)Match(input,DOT,Follow._DOT_in_type_identifier737);
				DOT76_tree = (CommonTree)adaptor.Create(DOT76);
				adaptor.AddChild(root_0, DOT76_tree);

				IDENTIFIER77=(CommonToken)Match(input,IDENTIFIER,Follow._IDENTIFIER_in_type_identifier741);
				IDENTIFIER77_tree = (CommonTree)adaptor.Create(IDENTIFIER77);
				adaptor.AddChild(root_0, IDENTIFIER77_tree);

				retval.value = retval.value + "." + (IDENTIFIER77 == null ? null : IDENTIFIER77.Text);
			}

			retval.Stop = (CommonToken)input.LT(-1);

			retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
			adaptor.SetTokenBoundaries(retval.Tree, (IToken) retval.Start, (IToken) retval.Stop);
		}
		catch (RecognitionException)
		{
			throw;
		}
		return retval;
	}
	// $ANTLR end "type_identifier"

	private sealed class if_expression_return : AstParserRuleReturnScope<CommonTree, CommonToken>
	{
		public Expressions.Ast.IAstNode value;
		public if_expression_return(VisualBasicParser grammar) { }
	};

	// $ANTLR start "if_expression"
	[GrammarRule("if_expression")]
	private VisualBasicParser.if_expression_return if_expression()
	{
		VisualBasicParser.if_expression_return retval = new VisualBasicParser.if_expression_return(this); ((ParserRuleReturnScope<Antlr.Runtime.CommonToken>)retval).Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		CommonToken IIF78=default(CommonToken);
		CommonToken char_literal79=default(CommonToken);
		CommonToken char_literal81=default(CommonToken);
		CommonToken char_literal83=default(CommonToken);
		CommonToken char_literal85=default(CommonToken);
		VisualBasicParser.expression_return expression80 =default(VisualBasicParser.expression_return);
		VisualBasicParser.expression_return expression82 =default(VisualBasicParser.expression_return);
		VisualBasicParser.expression_return expression84 =default(VisualBasicParser.expression_return);
		VisualBasicParser.unary_expression_return unary_expression86 =default(VisualBasicParser.unary_expression_return);

		CommonTree IIF78_tree=null;
		CommonTree char_literal79_tree=null;
		CommonTree char_literal81_tree=null;
		CommonTree char_literal83_tree=null;
		CommonTree char_literal85_tree=null;

		try
		{
			int alt16 = 2;
			int LA16_0 = input.LA(1);

			if ((LA16_0==IIF))
			{
				alt16 = 1;
			}
			else if ((LA16_0==35||LA16_0==38||LA16_0==40||LA16_0==CHARACTER_LITERAL||LA16_0==DATETIME_LITERAL||LA16_0==DECIMAL_LITERAL||LA16_0==FALSE||LA16_0==FLOATING_POINT_LITERAL||LA16_0==HEX_LITERAL||LA16_0==IDENTIFIER||LA16_0==NOTHING||(LA16_0 >= STRING_LITERAL && LA16_0 <= TRUE)))
			{
				alt16 = 2;
			}
			else
			{
				NoViableAltException nvae_d16s0 =
					new NoViableAltException("", 16, 0, input, 1);

				throw nvae_d16s0;
			}

			switch (alt16)
			{
			case 1:
				{
				root_0 = (CommonTree)adaptor.Nil();

				IIF78=(CommonToken)Match(input,IIF,Follow._IIF_in_if_expression761);
				IIF78_tree = (CommonTree)adaptor.Create(IIF78);
				adaptor.AddChild(root_0, IIF78_tree);

				char_literal79=(CommonToken)Match(input,35,Follow._35_in_if_expression763);
				char_literal79_tree = (CommonTree)adaptor.Create(char_literal79);
				adaptor.AddChild(root_0, char_literal79_tree);

				PushFollow(Follow._expression_in_if_expression767);
				expression80 = expression();
				PopFollow();

				adaptor.AddChild(root_0, expression80.Tree);

				char_literal81=(CommonToken)Match(input,39,Follow._39_in_if_expression769);
				char_literal81_tree = (CommonTree)adaptor.Create(char_literal81);
				adaptor.AddChild(root_0, char_literal81_tree);

				PushFollow(Follow._expression_in_if_expression773);
				expression82 = expression();
				PopFollow();

				adaptor.AddChild(root_0, expression82.Tree);

				char_literal83=(CommonToken)Match(input,39,Follow._39_in_if_expression775);
				char_literal83_tree = (CommonTree)adaptor.Create(char_literal83);
				adaptor.AddChild(root_0, char_literal83_tree);

				PushFollow(Follow._expression_in_if_expression779);
				expression84 = expression();
				PopFollow();

				adaptor.AddChild(root_0, expression84.Tree);

				char_literal85=(CommonToken)Match(input,36,Follow._36_in_if_expression781);
				char_literal85_tree = (CommonTree)adaptor.Create(char_literal85);
				adaptor.AddChild(root_0, char_literal85_tree);

				retval.value = new Expressions.Ast.Conditional( expression80 == null ? null : expression80.value, expression82 == null ? null : expression82.value, expression84 == null ? null : expression84.value);
				}
				break;
			case 2:
				{
				root_0 = (CommonTree)adaptor.Nil();

				PushFollow(Follow._unary_expression_in_if_expression790);
				unary_expression86 = unary_expression();
				PopFollow();

				adaptor.AddChild(root_0, unary_expression86.Tree);

				retval.value = unary_expression86 == null ? null : unary_expression86.value;
				}
				break;
			}

			retval.Stop = (CommonToken)input.LT(-1);

			retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
			adaptor.SetTokenBoundaries(retval.Tree, (IToken) retval.Start, (IToken) retval.Stop);
		}
		catch (RecognitionException)
		{
			throw;
		}
		return retval;
	}
	// $ANTLR end "if_expression"

	private sealed class unary_expression_return : AstParserRuleReturnScope<CommonTree, CommonToken>
	{
		public Expressions.Ast.IAstNode value;
		public unary_expression_return(VisualBasicParser grammar) { }
	};

	// $ANTLR start "unary_expression"
	[GrammarRule("unary_expression")]
	private VisualBasicParser.unary_expression_return unary_expression()
	{
		VisualBasicParser.unary_expression_return retval = new VisualBasicParser.unary_expression_return(this); ((ParserRuleReturnScope<Antlr.Runtime.CommonToken>)retval).Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		CommonToken char_literal89=default(CommonToken);
		CommonToken char_literal92=default(CommonToken);
		VisualBasicParser.postfix_expression_return postfix_expression88 =default(VisualBasicParser.postfix_expression_return);
		VisualBasicParser.cast_expression_return cast_expression90 =default(VisualBasicParser.cast_expression_return);
		VisualBasicParser.cast_expression_return cast_expression93 =default(VisualBasicParser.cast_expression_return);

		CommonTree char_literal89_tree=null;
		CommonTree char_literal92_tree=null;

		try
		{
			int alt18 = 3;
			switch (input.LA(1))
			{
			case 35:
			case CHARACTER_LITERAL:
			case DATETIME_LITERAL:
			case DECIMAL_LITERAL:
			case FALSE:
			case FLOATING_POINT_LITERAL:
			case HEX_LITERAL:
			case IDENTIFIER:
			case NOTHING:
			case STRING_LITERAL:
			case TIMESPAN_LITERAL:
			case TRUE:
				{
				alt18 = 1;
				}
				break;
			case 38:
				{
				alt18 = 2;
				}
				break;
			case 40:
				{
				alt18 = 3;
				}
				break;
			default:
				{
					NoViableAltException nvae_d18s0 =
						new NoViableAltException("", 18, 0, input, 1);

					throw nvae_d18s0;
				}
			}

			switch (alt18)
			{
			case 1:
				{
				root_0 = (CommonTree)adaptor.Nil();

				PushFollow(Follow._postfix_expression_in_unary_expression809);
				postfix_expression88 = postfix_expression();
				PopFollow();

				adaptor.AddChild(root_0, postfix_expression88.Tree);

				retval.value = postfix_expression88 == null ? null : postfix_expression88.value;
				}
				break;
			case 2:
				{
				root_0 = (CommonTree)adaptor.Nil();

				char_literal89=(CommonToken)Match(input,38,Follow._38_in_unary_expression820);
				char_literal89_tree = (CommonTree)adaptor.Create(char_literal89);
				adaptor.AddChild(root_0, char_literal89_tree);

				PushFollow(Follow._cast_expression_in_unary_expression824);
				cast_expression90 = cast_expression();
				PopFollow();

				adaptor.AddChild(root_0, cast_expression90.Tree);

				retval.value = new Expressions.Ast.UnaryExpression( cast_expression90 == null ? null : cast_expression90.value, ExpressionType.Plus);
				}
				break;
			case 3:
				{
				root_0 = (CommonTree)adaptor.Nil();

				char_literal92=(CommonToken)Match(input,40,Follow._40_in_unary_expression832);
				char_literal92_tree = (CommonTree)adaptor.Create(char_literal92);
				adaptor.AddChild(root_0, char_literal92_tree);

				PushFollow(Follow._cast_expression_in_unary_expression836);
				cast_expression93 = cast_expression();
				PopFollow();

				adaptor.AddChild(root_0, cast_expression93.Tree);

				retval.value = new Expressions.Ast.UnaryExpression( cast_expression93 == null ? null : cast_expression93.value, ExpressionType.Minus);
				}
				break;
			}

			retval.Stop = (CommonToken)input.LT(-1);

			retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
			adaptor.SetTokenBoundaries(retval.Tree, (IToken) retval.Start, (IToken) retval.Stop);
		}
		catch (RecognitionException)
		{
			throw;
		}
		return retval;
	}
	// $ANTLR end "unary_expression"

	private sealed class argument_expression_list_return : AstParserRuleReturnScope<CommonTree, CommonToken>
	{
		public Expressions.Ast.AstNodeCollection value;
		public argument_expression_list_return(VisualBasicParser grammar) { }
	};

	// $ANTLR start "argument_expression_list"
	[GrammarRule("argument_expression_list")]
	private VisualBasicParser.argument_expression_list_return argument_expression_list()
	{
		VisualBasicParser.argument_expression_list_return retval = new VisualBasicParser.argument_expression_list_return(this); ((ParserRuleReturnScope<Antlr.Runtime.CommonToken>)retval).Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		CommonToken char_literal95=default(CommonToken);
		VisualBasicParser.expression_return expression94 =default(VisualBasicParser.expression_return);
		VisualBasicParser.expression_return expression96 =default(VisualBasicParser.expression_return);

		CommonTree char_literal95_tree=null;

		try
		{
			root_0 = (CommonTree)adaptor.Nil();

			PushFollow(Follow._expression_in_argument_expression_list859);
			expression94 = expression();
			PopFollow();

			adaptor.AddChild(root_0, expression94.Tree);

			retval.value = new Expressions.Ast.AstNodeCollection( expression94 == null ? null : expression94.value);

			while (true)
			{
				int alt19 = 2;
				int LA19_0 = input.LA(1);

				if ((LA19_0==39))
				{
					alt19 = 1;
				}

				if (alt19 != 1)
				{
					break;
				}

				char_literal95=(CommonToken)Match(input,39,Follow._39_in_argument_expression_list867);
				char_literal95_tree = (CommonTree)adaptor.Create(char_literal95);
				adaptor.AddChild(root_0, char_literal95_tree);

				PushFollow(Follow._expression_in_argument_expression_list871);
				expression96 = expression();
				PopFollow();

				adaptor.AddChild(root_0, expression96.Tree);

				retval.value = new Expressions.Ast.AstNodeCollection( retval.value, expression96 == null ? null : expression96.value);
			}

			retval.Stop = (CommonToken)input.LT(-1);

			retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
			adaptor.SetTokenBoundaries(retval.Tree, (IToken) retval.Start, (IToken) retval.Stop);
		}
		catch (RecognitionException)
		{
			throw;
		}
		return retval;
	}
	// $ANTLR end "argument_expression_list"

	private sealed class postfix_expression_return : AstParserRuleReturnScope<CommonTree, CommonToken>
	{
		public Expressions.Ast.IAstNode value;
		public postfix_expression_return(VisualBasicParser grammar) { }
	};

	// $ANTLR start "postfix_expression"
	[GrammarRule("postfix_expression")]
	private VisualBasicParser.postfix_expression_return postfix_expression()
	{
		VisualBasicParser.postfix_expression_return retval = new VisualBasicParser.postfix_expression_return(this); ((ParserRuleReturnScope<Antlr.Runtime.CommonToken>)retval).Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		CommonToken char_literal98=default(CommonToken);
		CommonToken char_literal99=default(CommonToken);
		CommonToken char_literal100=default(CommonToken);
		CommonToken char_literal102=default(CommonToken);
		CommonToken DOT103=default(CommonToken);
		CommonToken IDENTIFIER104=default(CommonToken);
		VisualBasicParser.primary_expression_return primary_expression97 =default(VisualBasicParser.primary_expression_return);
		VisualBasicParser.argument_expression_list_return argument_expression_list101 =default(VisualBasicParser.argument_expression_list_return);

		CommonTree char_literal98_tree=null;
		CommonTree char_literal99_tree=null;
		CommonTree char_literal100_tree=null;
		CommonTree char_literal102_tree=null;
		CommonTree DOT103_tree=null;
		CommonTree IDENTIFIER104_tree=null;

		try
		{
			root_0 = (CommonTree)adaptor.Nil();

			PushFollow(Follow._primary_expression_in_postfix_expression895);
			primary_expression97 = primary_expression();
			PopFollow();

			adaptor.AddChild(root_0, primary_expression97.Tree);

			retval.value = primary_expression97 == null ? null : primary_expression97.value;

			while (true)
			{
				int alt20 = 4;
				int LA20_0 = input.LA(1);

				if ((LA20_0==35))
				{
					int LA20_2 = input.LA(2);

					if ((LA20_2==36))
					{
						alt20 = 1;
					}
					else if (((LA20_2 >= CHARACTER_LITERAL && LA20_2 <= DIRECTCAST)||(LA20_2 >= FALSE && LA20_2 <= FLOATING_POINT_LITERAL)||LA20_2==HEX_LITERAL||(LA20_2 >= IDENTIFIER && LA20_2 <= IIF)||(LA20_2 >= NOT && LA20_2 <= NOTHING)||(LA20_2 >= STRING_LITERAL && LA20_2 <= TRUE)||LA20_2==35||LA20_2==38||LA20_2==40))
					{
						alt20 = 2;
					}
				}
				else if ((LA20_0==DOT))
				{
					alt20 = 3;
				}

				if (alt20 == 1)
				{
					char_literal98=(CommonToken)Match(input,35,Follow._35_in_postfix_expression903);
					char_literal98_tree = (CommonTree)adaptor.Create(char_literal98);
					adaptor.AddChild(root_0, char_literal98_tree);

					char_literal99=(CommonToken)Match(input,36,Follow._36_in_postfix_expression905);
					char_literal99_tree = (CommonTree)adaptor.Create(char_literal99);
					adaptor.AddChild(root_0, char_literal99_tree);

					retval.value = new Expressions.Ast.MethodCall( retval.value);
				}
				else if (alt20 == 2)
				{
					char_literal100=(CommonToken)Match(input,35,Follow._35_in_postfix_expression913);
					char_literal100_tree = (CommonTree)adaptor.Create(char_literal100);
					adaptor.AddChild(root_0, char_literal100_tree);

					PushFollow(Follow._argument_expression_list_in_postfix_expression917);
					argument_expression_list101 = argument_expression_list();
					PopFollow();

					adaptor.AddChild(root_0, argument_expression_list101.Tree);

					char_literal102=(CommonToken)Match(input,36,Follow._36_in_postfix_expression919);
					char_literal102_tree = (CommonTree)adaptor.Create(char_literal102);
					adaptor.AddChild(root_0, char_literal102_tree);

					retval.value = new Expressions.Ast.MethodCall( retval.value, argument_expression_list101 == null ? null : argument_expression_list101.value);
				}
				else if (alt20 == 3)
				{
					DOT103=(CommonToken)Match(input,DOT,Follow._DOT_in_postfix_expression927);
					DOT103_tree = (CommonTree)adaptor.Create(DOT103);
					adaptor.AddChild(root_0, DOT103_tree);

					IDENTIFIER104=(CommonToken)Match(input,IDENTIFIER,Follow._IDENTIFIER_in_postfix_expression929);
					IDENTIFIER104_tree = (CommonTree)adaptor.Create(IDENTIFIER104);
					adaptor.AddChild(root_0, IDENTIFIER104_tree);

					retval.value = new Expressions.Ast.MemberAccess( retval.value, (IDENTIFIER104 != null ? IDENTIFIER104.Text : null));
				}
				else
				{
					break;
				}
			}

			retval.Stop = (CommonToken)input.LT(-1);

			retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
			adaptor.SetTokenBoundaries(retval.Tree, (IToken) retval.Start, (IToken) retval.Stop);
		}
		catch (RecognitionException)
		{
			throw;
		}
		return retval;
	}
	// $ANTLR end "postfix_expression"

	private sealed class primary_expression_return : AstParserRuleReturnScope<CommonTree, CommonToken>
	{
		public Expressions.Ast.IAstNode value;
		public primary_expression_return(VisualBasicParser grammar) { }
	};

	// $ANTLR start "primary_expression"
	[GrammarRule("primary_expression")]
	private VisualBasicParser.primary_expression_return primary_expression()
	{
		VisualBasicParser.primary_expression_return retval = new VisualBasicParser.primary_expression_return(this); ((ParserRuleReturnScope<Antlr.Runtime.CommonToken>)retval).Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		CommonToken IDENTIFIER105=default(CommonToken);
		CommonToken char_literal106=default(CommonToken);
		CommonToken char_literal109=default(CommonToken);
		VisualBasicParser.constant_return constant107 =default(VisualBasicParser.constant_return);
		VisualBasicParser.expression_return expression108 =default(VisualBasicParser.expression_return);

		CommonTree IDENTIFIER105_tree=null;
		CommonTree char_literal106_tree=null;
		CommonTree char_literal109_tree=null;

		try
		{
			int alt21 = 3;
			switch (input.LA(1))
			{
			case IDENTIFIER:
				{
				alt21 = 1;
				}
				break;
			case CHARACTER_LITERAL:
			case DATETIME_LITERAL:
			case DECIMAL_LITERAL:
			case FALSE:
			case FLOATING_POINT_LITERAL:
			case HEX_LITERAL:
			case NOTHING:
			case STRING_LITERAL:
			case TIMESPAN_LITERAL:
			case TRUE:
				{
				alt21 = 2;
				}
				break;
			case 35:
				{
				alt21 = 3;
				}
				break;
			default:
				{
					NoViableAltException nvae_d21s0 =
						new NoViableAltException("", 21, 0, input, 1);

					throw nvae_d21s0;
				}
			}

			switch (alt21)
			{
			case 1:
				{
				root_0 = (CommonTree)adaptor.Nil();

				IDENTIFIER105=(CommonToken)Match(input,IDENTIFIER,Follow._IDENTIFIER_in_primary_expression951);
				IDENTIFIER105_tree = (CommonTree)adaptor.Create(IDENTIFIER105);
				adaptor.AddChild(root_0, IDENTIFIER105_tree);

				retval.value = this.CreateIdentifier((IDENTIFIER105 != null ? IDENTIFIER105.Text : null));
				}
				break;
			case 2:
				{
				root_0 = (CommonTree)adaptor.Nil();

				PushFollow(Follow._constant_in_primary_expression958);
				constant107 = constant();
				PopFollow();

				adaptor.AddChild(root_0, constant107.Tree);

				retval.value = constant107 == null ? null : constant107.value;
				}
				break;
			case 3:
				{
				root_0 = (CommonTree)adaptor.Nil();

				char_literal106=(CommonToken)Match(input,35,Follow._35_in_primary_expression965);
				char_literal106_tree = (CommonTree)adaptor.Create(char_literal106);
				adaptor.AddChild(root_0, char_literal106_tree);

				PushFollow(Follow._expression_in_primary_expression967);
				expression108 = expression();
				PopFollow();

				adaptor.AddChild(root_0, expression108.Tree);

				char_literal109=(CommonToken)Match(input,36,Follow._36_in_primary_expression969);
				char_literal109_tree = (CommonTree)adaptor.Create(char_literal109);
				adaptor.AddChild(root_0, char_literal109_tree);

				retval.value = new Expressions.Ast.UnaryExpression( expression108 == null ? null : expression108.value, ExpressionType.Group);
				}
				break;
			}

			retval.Stop = (CommonToken)input.LT(-1);

			retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
			adaptor.SetTokenBoundaries(retval.Tree, (IToken) retval.Start, (IToken) retval.Stop);
		}
		catch (RecognitionException)
		{
			throw;
		}
		return retval;
	}
	// $ANTLR end "primary_expression"

	private sealed class constant_return : AstParserRuleReturnScope<CommonTree, CommonToken>
	{
		public Constant value;
		public constant_return(VisualBasicParser grammar) { }
	};

	// $ANTLR start "constant"
	[GrammarRule("constant")]
	private VisualBasicParser.constant_return constant()
	{
		VisualBasicParser.constant_return retval = new VisualBasicParser.constant_return(this); ((ParserRuleReturnScope<Antlr.Runtime.CommonToken>)retval).Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		CommonToken TRUE110=default(CommonToken);
		CommonToken FALSE111=default(CommonToken);
		CommonToken NOTHING112=default(CommonToken);
		CommonToken DATETIME_LITERAL113=default(CommonToken);
		CommonToken TIMESPAN_LITERAL114=default(CommonToken);
		CommonToken HEX_LITERAL115=default(CommonToken);
		CommonToken DECIMAL_LITERAL116=default(CommonToken);
		CommonToken CHARACTER_LITERAL117=default(CommonToken);
		CommonToken STRING_LITERAL118=default(CommonToken);
		CommonToken FLOATING_POINT_LITERAL119=default(CommonToken);

		CommonTree TRUE110_tree=null;
		CommonTree FALSE111_tree=null;
		CommonTree NOTHING112_tree=null;
		CommonTree DATETIME_LITERAL113_tree=null;
		CommonTree TIMESPAN_LITERAL114_tree=null;
		CommonTree HEX_LITERAL115_tree=null;
		CommonTree DECIMAL_LITERAL116_tree=null;
		CommonTree CHARACTER_LITERAL117_tree=null;
		CommonTree STRING_LITERAL118_tree=null;
		CommonTree FLOATING_POINT_LITERAL119_tree=null;

		try
		{
			int alt22 = 10;
			switch (input.LA(1))
			{
			case TRUE:
				{
				alt22 = 1;
				}
				break;
			case FALSE:
				{
				alt22 = 2;
				}
				break;
			case NOTHING:
				{
				alt22 = 3;
				}
				break;
			case DATETIME_LITERAL:
				{
				alt22 = 4;
				}
				break;
			case TIMESPAN_LITERAL:
				{
				alt22 = 5;
				}
				break;
			case HEX_LITERAL:
				{
				alt22 = 6;
				}
				break;
			case DECIMAL_LITERAL:
				{
				alt22 = 7;
				}
				break;
			case CHARACTER_LITERAL:
				{
				alt22 = 8;
				}
				break;
			case STRING_LITERAL:
				{
				alt22 = 9;
				}
				break;
			case FLOATING_POINT_LITERAL:
				{
				alt22 = 10;
				}
				break;
			default:
				{
					NoViableAltException nvae_d22s0 =
						new NoViableAltException("", 22, 0, input, 1);

					throw nvae_d22s0;
				}
			}

			switch (alt22)
			{
			case 1:
				{
				root_0 = (CommonTree)adaptor.Nil();

				TRUE110=(CommonToken)Match(input,TRUE,Follow._TRUE_in_constant986);
				TRUE110_tree = (CommonTree)adaptor.Create(TRUE110);
				adaptor.AddChild(root_0, TRUE110_tree);

				retval.value = Constant.True;
				}
				break;
			case 2:
				{
				root_0 = (CommonTree)adaptor.Nil();

				FALSE111=(CommonToken)Match(input,FALSE,Follow._FALSE_in_constant993);
				FALSE111_tree = (CommonTree)adaptor.Create(FALSE111);
				adaptor.AddChild(root_0, FALSE111_tree);

				retval.value = Constant.False;
				}
				break;
			case 3:
				{
				root_0 = (CommonTree)adaptor.Nil();

				NOTHING112=(CommonToken)Match(input,NOTHING,Follow._NOTHING_in_constant1000);
				NOTHING112_tree = (CommonTree)adaptor.Create(NOTHING112);
				adaptor.AddChild(root_0, NOTHING112_tree);

				retval.value = Constant.Null;
				}
				break;
			case 4:
				{
				root_0 = (CommonTree)adaptor.Nil();

				DATETIME_LITERAL113=(CommonToken)Match(input,DATETIME_LITERAL,Follow._DATETIME_LITERAL_in_constant1007);
				DATETIME_LITERAL113_tree = (CommonTree)adaptor.Create(DATETIME_LITERAL113);
				adaptor.AddChild(root_0, DATETIME_LITERAL113_tree);

				retval.value = ParseDateTime((DATETIME_LITERAL113 != null ? DATETIME_LITERAL113.Text : null));
				}
				break;
			case 5:
				{
				root_0 = (CommonTree)adaptor.Nil();

				TIMESPAN_LITERAL114=(CommonToken)Match(input,TIMESPAN_LITERAL,Follow._TIMESPAN_LITERAL_in_constant1014);
				TIMESPAN_LITERAL114_tree = (CommonTree)adaptor.Create(TIMESPAN_LITERAL114);
				adaptor.AddChild(root_0, TIMESPAN_LITERAL114_tree);

				retval.value = ParseTimeSpan((TIMESPAN_LITERAL114 != null ? TIMESPAN_LITERAL114.Text : null));
				}
				break;
			case 6:
				{
				root_0 = (CommonTree)adaptor.Nil();

				HEX_LITERAL115=(CommonToken)Match(input,HEX_LITERAL,Follow._HEX_LITERAL_in_constant1021);
				HEX_LITERAL115_tree = (CommonTree)adaptor.Create(HEX_LITERAL115);
				adaptor.AddChild(root_0, HEX_LITERAL115_tree);

				retval.value = ParseHex((HEX_LITERAL115 != null ? HEX_LITERAL115.Text : null));
				}
				break;
			case 7:
				{
				root_0 = (CommonTree)adaptor.Nil();

				DECIMAL_LITERAL116=(CommonToken)Match(input,DECIMAL_LITERAL,Follow._DECIMAL_LITERAL_in_constant1028);
				DECIMAL_LITERAL116_tree = (CommonTree)adaptor.Create(DECIMAL_LITERAL116);
				adaptor.AddChild(root_0, DECIMAL_LITERAL116_tree);

				retval.value = ParseDecimal((DECIMAL_LITERAL116 != null ? DECIMAL_LITERAL116.Text : null));
				}
				break;
			case 8:
				{
				root_0 = (CommonTree)adaptor.Nil();

				CHARACTER_LITERAL117=(CommonToken)Match(input,CHARACTER_LITERAL,Follow._CHARACTER_LITERAL_in_constant1035);
				CHARACTER_LITERAL117_tree = (CommonTree)adaptor.Create(CHARACTER_LITERAL117);
				adaptor.AddChild(root_0, CHARACTER_LITERAL117_tree);

				retval.value = ParseCharacter((CHARACTER_LITERAL117 != null ? CHARACTER_LITERAL117.Text : null));
				}
				break;
			case 9:
				{
				root_0 = (CommonTree)adaptor.Nil();

				STRING_LITERAL118=(CommonToken)Match(input,STRING_LITERAL,Follow._STRING_LITERAL_in_constant1042);
				STRING_LITERAL118_tree = (CommonTree)adaptor.Create(STRING_LITERAL118);
				adaptor.AddChild(root_0, STRING_LITERAL118_tree);

				retval.value = ParseString((STRING_LITERAL118 != null ? STRING_LITERAL118.Text : null));
				}
				break;
			case 10:
				{
				root_0 = (CommonTree)adaptor.Nil();

				FLOATING_POINT_LITERAL119=(CommonToken)Match(input,FLOATING_POINT_LITERAL,Follow._FLOATING_POINT_LITERAL_in_constant1049);
				FLOATING_POINT_LITERAL119_tree = (CommonTree)adaptor.Create(FLOATING_POINT_LITERAL119);
				adaptor.AddChild(root_0, FLOATING_POINT_LITERAL119_tree);

				retval.value = ParseFloatingPoint((FLOATING_POINT_LITERAL119 != null ? FLOATING_POINT_LITERAL119.Text : null));
				}
				break;
			}

			retval.Stop = (CommonToken)input.LT(-1);

			retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
			adaptor.SetTokenBoundaries(retval.Tree, (IToken) retval.Start, (IToken) retval.Stop);
		}
		catch (RecognitionException)
		{
			throw;
		}
		return retval;
	}
	// $ANTLR end "constant"
	#endregion Rules


	#region Follow sets
	private static class Follow
	{
		public static readonly BitSet _expression_in_prog97 = new BitSet(new ulong[]{0UL});
		public static readonly BitSet _EOF_in_prog101 = new BitSet(new ulong[]{2UL});
		public static readonly BitSet _logical_xor_expression_in_expression118 = new BitSet(new ulong[]{201326594UL});
		public static readonly BitSet _OR_in_expression126 = new BitSet(new ulong[]{1410655242176UL});
		public static readonly BitSet _logical_xor_expression_in_expression130 = new BitSet(new ulong[]{201326594UL});
		public static readonly BitSet _ORELSE_in_expression142 = new BitSet(new ulong[]{1410655242176UL});
		public static readonly BitSet _logical_xor_expression_in_expression146 = new BitSet(new ulong[]{201326594UL});
		public static readonly BitSet _logical_and_expression_in_logical_xor_expression174 = new BitSet(new ulong[]{4294967298UL});
		public static readonly BitSet _XOR_in_logical_xor_expression182 = new BitSet(new ulong[]{1410655242176UL});
		public static readonly BitSet _logical_and_expression_in_logical_xor_expression186 = new BitSet(new ulong[]{4294967298UL});
		public static readonly BitSet _unary_not_expression_in_logical_and_expression214 = new BitSet(new ulong[]{50UL});
		public static readonly BitSet _AND_in_logical_and_expression222 = new BitSet(new ulong[]{1410655242176UL});
		public static readonly BitSet _unary_not_expression_in_logical_and_expression226 = new BitSet(new ulong[]{50UL});
		public static readonly BitSet _ANDALSO_in_logical_and_expression238 = new BitSet(new ulong[]{1410655242176UL});
		public static readonly BitSet _unary_not_expression_in_logical_and_expression242 = new BitSet(new ulong[]{50UL});
		public static readonly BitSet _equality_expression_in_unary_not_expression270 = new BitSet(new ulong[]{2UL});
		public static readonly BitSet _NOT_in_unary_not_expression277 = new BitSet(new ulong[]{1410655242176UL});
		public static readonly BitSet _unary_not_expression_in_unary_not_expression281 = new BitSet(new ulong[]{2UL});
		public static readonly BitSet _relational_expression_in_equality_expression300 = new BitSet(new ulong[]{52776560230402UL});
		public static readonly BitSet _45_in_equality_expression313 = new BitSet(new ulong[]{1410646853568UL});
		public static readonly BitSet _relational_expression_in_equality_expression317 = new BitSet(new ulong[]{52776560230402UL});
		public static readonly BitSet _44_in_equality_expression326 = new BitSet(new ulong[]{1410646853568UL});
		public static readonly BitSet _relational_expression_in_equality_expression330 = new BitSet(new ulong[]{52776560230402UL});
		public static readonly BitSet _IS_in_equality_expression339 = new BitSet(new ulong[]{1410646853568UL});
		public static readonly BitSet _relational_expression_in_equality_expression343 = new BitSet(new ulong[]{52776560230402UL});
		public static readonly BitSet _additive_expression_in_relational_expression372 = new BitSet(new ulong[]{224300372066306UL});
		public static readonly BitSet _42_in_relational_expression385 = new BitSet(new ulong[]{1410646853568UL});
		public static readonly BitSet _additive_expression_in_relational_expression389 = new BitSet(new ulong[]{224300372066306UL});
		public static readonly BitSet _46_in_relational_expression398 = new BitSet(new ulong[]{1410646853568UL});
		public static readonly BitSet _additive_expression_in_relational_expression402 = new BitSet(new ulong[]{224300372066306UL});
		public static readonly BitSet _43_in_relational_expression411 = new BitSet(new ulong[]{1410646853568UL});
		public static readonly BitSet _additive_expression_in_relational_expression415 = new BitSet(new ulong[]{224300372066306UL});
		public static readonly BitSet _47_in_relational_expression424 = new BitSet(new ulong[]{1410646853568UL});
		public static readonly BitSet _additive_expression_in_relational_expression428 = new BitSet(new ulong[]{224300372066306UL});
		public static readonly BitSet _multiplicative_expression_in_additive_expression457 = new BitSet(new ulong[]{1391569403906UL});
		public static readonly BitSet _38_in_additive_expression465 = new BitSet(new ulong[]{1410646853568UL});
		public static readonly BitSet _multiplicative_expression_in_additive_expression469 = new BitSet(new ulong[]{1391569403906UL});
		public static readonly BitSet _40_in_additive_expression477 = new BitSet(new ulong[]{1410646853568UL});
		public static readonly BitSet _multiplicative_expression_in_additive_expression481 = new BitSet(new ulong[]{1391569403906UL});
		public static readonly BitSet _34_in_additive_expression489 = new BitSet(new ulong[]{1410646853568UL});
		public static readonly BitSet _multiplicative_expression_in_additive_expression493 = new BitSet(new ulong[]{1391569403906UL});
		public static readonly BitSet _power_expression_in_multiplicative_expression517 = new BitSet(new ulong[]{2345052143618UL});
		public static readonly BitSet _37_in_multiplicative_expression525 = new BitSet(new ulong[]{1410646853568UL});
		public static readonly BitSet _power_expression_in_multiplicative_expression529 = new BitSet(new ulong[]{2345052143618UL});
		public static readonly BitSet _41_in_multiplicative_expression537 = new BitSet(new ulong[]{1410646853568UL});
		public static readonly BitSet _power_expression_in_multiplicative_expression541 = new BitSet(new ulong[]{2345052143618UL});
		public static readonly BitSet _33_in_multiplicative_expression549 = new BitSet(new ulong[]{1410646853568UL});
		public static readonly BitSet _power_expression_in_multiplicative_expression553 = new BitSet(new ulong[]{2345052143618UL});
		public static readonly BitSet _cast_expression_in_power_expression577 = new BitSet(new ulong[]{281474976710658UL});
		public static readonly BitSet _48_in_power_expression585 = new BitSet(new ulong[]{1410646853568UL});
		public static readonly BitSet _cast_expression_in_power_expression589 = new BitSet(new ulong[]{281474976710658UL});
		public static readonly BitSet _CTYPE_in_cast_expression611 = new BitSet(new ulong[]{34359738368UL});
		public static readonly BitSet _35_in_cast_expression613 = new BitSet(new ulong[]{1410655242176UL});
		public static readonly BitSet _expression_in_cast_expression617 = new BitSet(new ulong[]{549755813888UL});
		public static readonly BitSet _39_in_cast_expression619 = new BitSet(new ulong[]{524288UL});
		public static readonly BitSet _type_expression_in_cast_expression623 = new BitSet(new ulong[]{68719476736UL});
		public static readonly BitSet _36_in_cast_expression625 = new BitSet(new ulong[]{2UL});
		public static readonly BitSet _DIRECTCAST_in_cast_expression632 = new BitSet(new ulong[]{34359738368UL});
		public static readonly BitSet _35_in_cast_expression634 = new BitSet(new ulong[]{1410655242176UL});
		public static readonly BitSet _expression_in_cast_expression638 = new BitSet(new ulong[]{549755813888UL});
		public static readonly BitSet _39_in_cast_expression640 = new BitSet(new ulong[]{524288UL});
		public static readonly BitSet _type_expression_in_cast_expression644 = new BitSet(new ulong[]{68719476736UL});
		public static readonly BitSet _36_in_cast_expression646 = new BitSet(new ulong[]{2UL});
		public static readonly BitSet _if_expression_in_cast_expression655 = new BitSet(new ulong[]{2UL});
		public static readonly BitSet _type_identifier_in_type_expression674 = new BitSet(new ulong[]{34359738370UL});
		public static readonly BitSet _35_in_type_expression685 = new BitSet(new ulong[]{618475290624UL});
		public static readonly BitSet _39_in_type_expression695 = new BitSet(new ulong[]{618475290624UL});
		public static readonly BitSet _36_in_type_expression709 = new BitSet(new ulong[]{2UL});
		public static readonly BitSet _IDENTIFIER_in_type_identifier731 = new BitSet(new ulong[]{2050UL});
		public static readonly BitSet _DOT_in_type_identifier737 = new BitSet(new ulong[]{524288UL});
		public static readonly BitSet _IDENTIFIER_in_type_identifier741 = new BitSet(new ulong[]{2050UL});
		public static readonly BitSet _IIF_in_if_expression761 = new BitSet(new ulong[]{34359738368UL});
		public static readonly BitSet _35_in_if_expression763 = new BitSet(new ulong[]{1410655242176UL});
		public static readonly BitSet _expression_in_if_expression767 = new BitSet(new ulong[]{549755813888UL});
		public static readonly BitSet _39_in_if_expression769 = new BitSet(new ulong[]{1410655242176UL});
		public static readonly BitSet _expression_in_if_expression773 = new BitSet(new ulong[]{549755813888UL});
		public static readonly BitSet _39_in_if_expression775 = new BitSet(new ulong[]{1410655242176UL});
		public static readonly BitSet _expression_in_if_expression779 = new BitSet(new ulong[]{68719476736UL});
		public static readonly BitSet _36_in_if_expression781 = new BitSet(new ulong[]{2UL});
		public static readonly BitSet _unary_expression_in_if_expression790 = new BitSet(new ulong[]{2UL});
		public static readonly BitSet _postfix_expression_in_unary_expression809 = new BitSet(new ulong[]{2UL});
		public static readonly BitSet _38_in_unary_expression820 = new BitSet(new ulong[]{1410646853568UL});
		public static readonly BitSet _cast_expression_in_unary_expression824 = new BitSet(new ulong[]{2UL});
		public static readonly BitSet _40_in_unary_expression832 = new BitSet(new ulong[]{1410646853568UL});
		public static readonly BitSet _cast_expression_in_unary_expression836 = new BitSet(new ulong[]{2UL});
		public static readonly BitSet _expression_in_argument_expression_list859 = new BitSet(new ulong[]{549755813890UL});
		public static readonly BitSet _39_in_argument_expression_list867 = new BitSet(new ulong[]{1410655242176UL});
		public static readonly BitSet _expression_in_argument_expression_list871 = new BitSet(new ulong[]{549755813890UL});
		public static readonly BitSet _primary_expression_in_postfix_expression895 = new BitSet(new ulong[]{34359740418UL});
		public static readonly BitSet _35_in_postfix_expression903 = new BitSet(new ulong[]{68719476736UL});
		public static readonly BitSet _36_in_postfix_expression905 = new BitSet(new ulong[]{34359740418UL});
		public static readonly BitSet _35_in_postfix_expression913 = new BitSet(new ulong[]{1410655242176UL});
		public static readonly BitSet _argument_expression_list_in_postfix_expression917 = new BitSet(new ulong[]{68719476736UL});
		public static readonly BitSet _36_in_postfix_expression919 = new BitSet(new ulong[]{34359740418UL});
		public static readonly BitSet _DOT_in_postfix_expression927 = new BitSet(new ulong[]{524288UL});
		public static readonly BitSet _IDENTIFIER_in_postfix_expression929 = new BitSet(new ulong[]{34359740418UL});
		public static readonly BitSet _IDENTIFIER_in_primary_expression951 = new BitSet(new ulong[]{2UL});
		public static readonly BitSet _constant_in_primary_expression958 = new BitSet(new ulong[]{2UL});
		public static readonly BitSet _35_in_primary_expression965 = new BitSet(new ulong[]{1410655242176UL});
		public static readonly BitSet _expression_in_primary_expression967 = new BitSet(new ulong[]{68719476736UL});
		public static readonly BitSet _36_in_primary_expression969 = new BitSet(new ulong[]{2UL});
		public static readonly BitSet _TRUE_in_constant986 = new BitSet(new ulong[]{2UL});
		public static readonly BitSet _FALSE_in_constant993 = new BitSet(new ulong[]{2UL});
		public static readonly BitSet _NOTHING_in_constant1000 = new BitSet(new ulong[]{2UL});
		public static readonly BitSet _DATETIME_LITERAL_in_constant1007 = new BitSet(new ulong[]{2UL});
		public static readonly BitSet _TIMESPAN_LITERAL_in_constant1014 = new BitSet(new ulong[]{2UL});
		public static readonly BitSet _HEX_LITERAL_in_constant1021 = new BitSet(new ulong[]{2UL});
		public static readonly BitSet _DECIMAL_LITERAL_in_constant1028 = new BitSet(new ulong[]{2UL});
		public static readonly BitSet _CHARACTER_LITERAL_in_constant1035 = new BitSet(new ulong[]{2UL});
		public static readonly BitSet _STRING_LITERAL_in_constant1042 = new BitSet(new ulong[]{2UL});
		public static readonly BitSet _FLOATING_POINT_LITERAL_in_constant1049 = new BitSet(new ulong[]{2UL});
	}
	#endregion Follow sets
}

#pragma warning restore 168, 219
#pragma warning restore 162
} // namespace Expressions.VisualBasic
