/*
 * Extends the Saxon XPath/XQuery parser with extra syntax: tuple and union item types, named type
 * aliases, type patterns, dot and underscore inline functions with numbered parameter references,
 * a 'for member' expression, and checks on external function declarations. The dot and underscore
 * parsers follow one protocol with bindNumericParameterReference. Each pushes a details object
 * onto inlineFunctionStack and swaps the parser's range variables for an empty stack while the
 * body is parsed. Afterwards it restores the outer variables and pops. Numbered references only
 * look at the top of that stack, so they bind to the innermost enclosing inline function.
 */
using System;
using com.weldelia.pattern;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;
using net.sf.saxon;
using net.sf.saxon.expr;
using net.sf.saxon.expr.instruct;
using net.sf.saxon.expr.parser;
using net.sf.saxon.functions;
using net.sf.saxon.lib;
using net.sf.saxon.ma.map;
using net.sf.saxon.om;
using net.sf.saxon.pattern;
using net.sf.saxon.query;
using net.sf.saxon.trans;
using net.sf.saxon.type;
using net.sf.saxon.value;
using net.sf.saxon.z;
using Sharpen;

namespace com.weldelia.expr
{
	public class SaxonSyntaxExtension : ParserExtension
	{
		/// <summary>
		/// Inline-function state for an underscore function, plus the parameter list that grows as
		/// numbered references are met in its body.
		/// </summary>
		public class UnderscoreFunctionDetails : ParserExtension.InlineFunctionDetails
		{
			/// <summary>
			/// Index k holds the parameter for reference number k+1, with slot number k;
			/// bindNumericParameterReference fills it on demand, and it becomes the function's
			/// parameter list.
			/// </summary>
			[Signature("Ljava/util/List<Lnet/sf/saxon/expr/instruct/UserFunctionParameter;>;")]
			internal List numberedParams;

			[LineNumberTable(new byte[]
			{
				160, 83, 104
			})]
			public UnderscoreFunctionDetails()
			{
				numberedParams = new ArrayList();
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 181, 104
		})]
		public SaxonSyntaxExtension()
		{
		}

		/// <summary>
		/// Parses a tuple type's fields into parallel lists of names and types. Each field is a
		/// name, optionally followed by a type; without one the field accepts any sequence. After a
		/// comma, either of two particular tokens sets the third TupleItemType argument and must be
		/// followed by the closing token.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			50, 103, 102, 103, 103, 162, 109, 104, 
			126, 159, 27, 109, 138, 107, 135, 106, 
			127, 12, 135, 105, 102, 103, 106, 102, 
			136, 105, 109, 101, 105, 102, 119, 98, 
			102, 107, 162, 191, 19, 101, 102, 104, 
			107, 130
		})]
		private ItemType parseTupleType(XPathParser p)
		{
			Tokenizer tokenizer = p.getTokenizer();
			// Moves past the token on which parseExtendedItemType called this method.
			p.nextToken();
			// Position i in the name list always matches position i in the type list, because
			// every pass adds exactly one entry to each.
			ArrayList arrayList = new ArrayList(6);
			ArrayList arrayList2 = new ArrayList(6);
			bool flag = false;
			string text;
			while (true)
			{
				if (tokenizer.currentToken == 201)
				{
					text = tokenizer.currentTokenValue;
					if (!NameChecker.isValidNCName(text))
					{
						p.grumble(Err.wrap(text) + " is not a valid NCName");
					}
				}
				else if (tokenizer.currentToken == 202)
				{
					text = tokenizer.currentTokenValue;
				}
				else
				{
					p.grumble("Name of field in tuple must be either an NCName or a quoted string literal");
					text = "dummy";
				}
				// A repeated name is reported and replaced by the placeholder, so if grumble
				// returns, the name list still gains one entry per field and stays aligned with
				// the types.
				if (arrayList.contains(text))
				{
					p.grumble("Duplicate field name (" + text + ")");
					text = "dummy";
				}
				arrayList.add(text);
				p.nextToken();
				SequenceType sequenceType = SequenceType.ANY_SEQUENCE;
				if (tokenizer.currentToken == 71)
				{
					p.nextToken();
					sequenceType = p.parseSequenceType();
				}
				arrayList2.add(sequenceType);
				if (tokenizer.currentToken == 204)
				{
					break;
				}
				if (tokenizer.currentToken == 7)
				{
					p.nextToken();
					// After a comma, any token other than these two starts another field.
					if (tokenizer.currentToken != 207 && tokenizer.currentToken != 17)
					{
						continue;
					}
					flag = true;
					p.nextToken();
					p.expect(204);
					break;
				}
				p.grumble("Expected ',' or ')' after field in tuple type, found '" + Token.tokens[tokenizer.currentToken] + '\'');
			}
			// Consumes the closing token, so the caller resumes after the tuple type.
			p.nextToken();
			if (arrayList.isEmpty())
			{
				p.grumble("Tuple type must contain at least one field");
				return null;
			}
			return new TupleItemType(arrayList, arrayList2, flag);
		}

		/// <summary>
		/// Parses a comma-separated list of type names into a LocalUnionType of atomic types. An
		/// atomic name adds itself, a union name adds each of its atomic members, and any other
		/// type is reported. Example: xs:int and U, where U has members xs:string and xs:date, give
		/// the list [xs:int, xs:string, xs:date]. Duplicates are not removed.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			111, 103, 102, 167, 107, 127, 17, 106, 
			105, 115, 108, 127, 11, 105, 144, 159, 
			19, 132, 159, 16, 102, 109, 98, 105, 
			136, 191, 19, 101, 102
		})]
		public virtual ItemType parseUnionType(XPathParser p)
		{
			Tokenizer tokenizer = p.getTokenizer();
			p.nextToken();
			ArrayList arrayList = new ArrayList(6);
			while (true)
			{
				p.expect(201);
				QNameParser qNameParser = p.getQNameParser();
				string currentTokenValue = tokenizer.currentTokenValue;
				// An unprefixed member name resolves against the default element namespace.
				StructuredQName structuredQName = qNameParser.parse(currentTokenValue, p.getStaticContext().getDefaultElementNamespace());
				ItemType plainType = p.getPlainType(structuredQName);
				if (plainType is AtomicType)
				{
					arrayList.add((AtomicType)plainType);
				}
				else if (plainType is PlainType)
				{
					Iterator iterator = ((UnionType)plainType).getPlainMemberTypes().iterator();
					while (iterator.hasNext())
					{
						PlainType plainType2 = (PlainType)iterator.next();
						if (plainType2 is AtomicType)
						{
							arrayList.add((AtomicType)plainType2);
						}
						else
						{
							p.grumble("Union type " + plainType + " has a non-atomic member type " + plainType2);
						}
					}
				}
				else
				{
					p.grumble("Type " + tokenizer.currentTokenValue + " exists, but is not atomic");
				}
				// Steps past the name whether or not it was accepted, then requires a separator or
				// the closing token.
				p.nextToken();
				if (tokenizer.currentToken == 204)
				{
					break;
				}
				if (tokenizer.currentToken == 7)
				{
					p.nextToken();
				}
				else
				{
					p.grumble("Expected ',' or ')' after member name in union type, found '" + Token.tokens[tokenizer.currentToken] + '\'');
				}
			}
			// Consumes the closing token.
			p.nextToken();
			return new LocalUnionType(arrayList);
		}

		/// <summary>
		/// Dispatches on the current keyword's text. 'type' resolves a previously declared alias by
		/// name, and 'tuple' and 'union' hand off to their parsers. Any other token returns null
		/// without consuming anything.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			0, 103, 159, 3, 107, 102, 107, 127, 
			11, 111, 100, 159, 17, 102, 107, 102, 
			99, 156, 106, 156, 138
		})]
		public override ItemType parseExtendedItemType(XPathParser p)
		{
			Tokenizer tokenizer = p.getTokenizer();
			if (tokenizer.currentToken == 69 && tokenizer.currentTokenValue == "type")
			{
				p.checkSyntaxExtensions("type alias");
				p.nextToken();
				p.expect(201);
				QNameParser qNameParser = p.getQNameParser();
				string currentTokenValue = tokenizer.currentTokenValue;
				// The empty default namespace puts an unprefixed alias name in no namespace,
				// matching how XQueryParserExtensionPE.parseTypeAliasDeclaration builds the name
				// it registers.
				StructuredQName structuredQName = qNameParser.parse(currentTokenValue, "");
				ItemType itemType = p.getStaticContext().resolveTypeAlias(structuredQName);
				if (itemType == null)
				{
					p.grumble("Named type(" + structuredQName.getDisplayName() + ") has not been defined");
				}
				// Consumes the alias name, then requires and consumes the closing token.
				p.nextToken();
				p.expect(204);
				p.nextToken();
				return itemType;
			}
			if (tokenizer.currentToken == 69 && tokenizer.currentTokenValue == "tuple")
			{
				return parseTupleType(p);
			}
			if (tokenizer.currentToken == 69 && tokenizer.currentTokenValue == "union")
			{
				return parseUnionType(p);
			}
			return null;
		}

		/// <summary>
		/// Builds a pattern that matches by the parsed item type.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			35, 199
		})]
		public override Expression parseTypePattern(XPathParser p)
		{
			ItemType itemType = p.parseItemType();
			return new ItemTypePattern(itemType);
		}

		/// <summary>
		/// Builds a one-parameter inline function from the expression that follows. The single
		/// parameter is named saxon:dot, sits in slot 0 and is declared as an atomic sequence. A
		/// ForEach iterates over it with the parsed body as its action, so the body is evaluated
		/// once per item of the argument, with that item as the context. The function's result type
		/// is any sequence.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			160, 90, 107, 103, 135, 102, 107, 127, 
			2, 110, 98, 108, 108, 109, 107, 102, 
			104, 135, 150, 103, 108, 105, 104, 138, 
			104, 107, 102, 102, 146, 105, 107, 148, 
			137, 108, 108
		})]
		public override Expression parseDotFunction(XPathParser p)
		{
			p.checkSyntaxExtensions("dot function");
			Tokenizer tokenizer = p.getTokenizer();
			// Kept so the resulting function expression is located where its syntax starts.
			int currentTokenStartOffset = tokenizer.currentTokenStartOffset;
			ParserExtension.InlineFunctionDetails inlineFunctionDetails = new ParserExtension.InlineFunctionDetails();
			// Copies the enclosing range variables so they can travel in the details as
			// outerVariables and be restored once the body is parsed.
			inlineFunctionDetails.outerVariables = new Stack();
			Iterator iterator = ((Vector)p.getRangeVariables()).iterator();
			while (iterator.hasNext())
			{
				LocalBinding value = (LocalBinding)iterator.next();
				inlineFunctionDetails.outerVariables.push(value);
			}
			inlineFunctionDetails.outerVariablesUsed = new ArrayList(4);
			inlineFunctionDetails.implicitParams = new ArrayList(4);
			inlineFunctionStack.push(inlineFunctionDetails);
			// The body starts with no range variables in scope, so enclosing variables are not
			// bound directly inside it.
			p.setRangeVariables(new Stack());
			p.nextToken();
			ArrayList arrayList = new ArrayList(1);
			SequenceType requiredItemType = SequenceType.ANY_SEQUENCE;
			StructuredQName structuredQName = new StructuredQName("saxon", NamespaceConstant.SAXON, "dot");
			UserFunctionParameter userFunctionParameter = new UserFunctionParameter();
			userFunctionParameter.setRequiredType(SequenceType.ATOMIC_SEQUENCE);
			userFunctionParameter.setVariableQName(structuredQName);
			userFunctionParameter.setSlotNumber(0);
			arrayList.add(userFunctionParameter);
			Expression expression = p.parseExpression();
			p.expect(215);
			tokenizer.lookAhead();
			p.nextToken();
			expression.setRetainedStaticContext(p.getStaticContext().makeRetainedStaticContext());
			LocalVariableReference select = new LocalVariableReference(userFunctionParameter);
			ForEach adoptChildExpression = new ForEach(select, expression);
			Expression result = makeInlineFunctionValue(p, AnnotationList.EMPTY, inlineFunctionDetails, arrayList, requiredItemType, adoptChildExpression);
			p.setLocation(result, currentTokenStartOffset);
			// This restore and pop come after makeInlineFunctionValue, which receives the pushed
			// details; popping earlier would also let numbered references see the wrong stack top.
			p.setRangeVariables(inlineFunctionDetails.outerVariables);
			inlineFunctionStack.pop();
			return result;
		}

		/// <summary>
		/// Follows the same protocol as parseDotFunction, except that the parameters are not fixed
		/// up front. bindNumericParameterReference creates them while the body is parsed, so the
		/// arity is the highest reference number used. Example: a body using references 1 and 3
		/// yields three parameters, and the second goes unused. The result type is a single item.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			160, 140, 107, 103, 135, 102, 107, 127, 
			2, 110, 98, 108, 108, 109, 107, 102, 
			135, 104, 107, 102, 102, 146, 104, 148, 
			137, 108, 108
		})]
		public override Expression parseUnderscoreFunction(XPathParser p)
		{
			p.checkSyntaxExtensions("underscore function");
			Tokenizer tokenizer = p.getTokenizer();
			int currentTokenStartOffset = tokenizer.currentTokenStartOffset;
			UnderscoreFunctionDetails underscoreFunctionDetails = new UnderscoreFunctionDetails();
			underscoreFunctionDetails.outerVariables = new Stack();
			Iterator iterator = ((Vector)p.getRangeVariables()).iterator();
			while (iterator.hasNext())
			{
				LocalBinding value = (LocalBinding)iterator.next();
				underscoreFunctionDetails.outerVariables.push(value);
			}
			underscoreFunctionDetails.outerVariablesUsed = new ArrayList(4);
			underscoreFunctionDetails.implicitParams = new ArrayList(4);
			inlineFunctionStack.push(underscoreFunctionDetails);
			p.setRangeVariables(new Stack());
			p.nextToken();
			SequenceType requiredItemType = SequenceType.SINGLE_ITEM;
			Expression expression = p.parseExpression();
			p.expect(215);
			tokenizer.lookAhead();
			p.nextToken();
			expression.setRetainedStaticContext(p.getStaticContext().makeRetainedStaticContext());
			// Read only after the body is parsed, once every numbered reference has extended the
			// list.
			List parameterList = underscoreFunctionDetails.numberedParams;
			Expression result = makeInlineFunctionValue(p, AnnotationList.EMPTY, underscoreFunctionDetails, parameterList, requiredItemType, expression);
			p.setLocation(result, currentTokenStartOffset);
			p.setRangeVariables(underscoreFunctionDetails.outerVariables);
			inlineFunctionStack.pop();
			return result;
		}

		/// <summary>
		/// Turns a numbered reference inside an underscore function body into a reference to its
		/// parameter, creating any missing parameters up to that number. Trace: with two parameters
		/// already present and reference 4, the loop adds _3 in slot 2 and _4 in slot 3. It then
		/// returns a reference to index 3.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			160, 173, 107, 103, 130, 183, 2, 97,
			139, 100, 139, 127, 0, 139, 113, 113,
			115, 103, 108, 127, 14, 105, 104, 238,
			58, 233, 73, 102
		})]
		public override Expression bindNumericParameterReference(XPathParser p)
		{
			p.checkSyntaxExtensions("underscore function");
			Tokenizer tokenizer = p.getTokenizer();
			// If parsing fails and grumble returns, num stays -1, so the positive-number check
			// below fires as well.
			int num = -1;
			try
			{
				num = Integer.parseInt(tokenizer.currentTokenValue);
			}
			catch (NumberFormatException)
			{
				p.grumble("Numeric parameter reference must be an integer");
			}
			if (num <= 0)
			{
				p.grumble("Numeric parameter reference must be a positive integer");
			}
			// Only the top of the stack counts, so a reference inside a dot function nested in an
			// underscore function is rejected, because the dot function's details are on top.
			if (((Vector)inlineFunctionStack).isEmpty() || inlineFunctionStack.peek() as UnderscoreFunctionDetails == null)
			{
				p.grumble("Numeric parameter reference must be contained directly in an underscore function");
			}
			UnderscoreFunctionDetails underscoreFunctionDetails = (UnderscoreFunctionDetails)inlineFunctionStack.peek();
			if (num > underscoreFunctionDetails.numberedParams.size())
			{
				// Each new parameter must be a single item and gets a slot number equal to its
				// list index.
				for (int i = underscoreFunctionDetails.numberedParams.size(); i < num; i++)
				{
					UserFunctionParameter userFunctionParameter = new UserFunctionParameter();
					userFunctionParameter.setRequiredType(SequenceType.SINGLE_ITEM);
					StructuredQName variableQName = new StructuredQName("_", "http://ns.weldelia.com/anonymous-type", "_" + (i + 1));
					userFunctionParameter.setVariableQName(variableQName);
					userFunctionParameter.setSlotNumber(i);
					underscoreFunctionDetails.numberedParams.add(userFunctionParameter);
				}
			}
			p.nextToken();
			// Reference n maps to list index n-1.
			return new LocalVariableReference((LocalBinding)underscoreFunctionDetails.numberedParams.get(num - 1));
		}

		/// <summary>
		/// Checks a declared external function against the function that the module's function
		/// library provides under the same name and arity. That function must be available and must
		/// resolve to a function item. Its result type and each argument type, compared by
		/// position, must be the same type as declared, according to the configuration's type
		/// hierarchy, not merely a subtype.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			160, 205, 108, 114, 110, 159, 16, 110,
			99, 159, 21, 108, 121, 113, 154, 239,
			61, 229, 70, 112, 127, 0, 127, 3,
			157, 242, 61, 5, 235, 73
		})]
		public override void handleExternalFunctionDeclaration(XQueryParser p, XQueryFunction func)
		{
			QueryModule queryModule = (QueryModule)p.getStaticContext();
			// The key is the name plus the arity, so a function with the same name but another
			// arity does not satisfy the declaration.
			SymbolicName.F functionName = new SymbolicName.F(func.getFunctionName(), func.getNumberOfArguments());
			if (!queryModule.getFunctionLibrary().isAvailable(functionName))
			{
				p.grumble("External function " + functionName + " is not available", "XPST0017");
			}
			net.sf.saxon.om.Function functionItem = queryModule.getFunctionLibrary().getFunctionItem(functionName, queryModule);
			if (functionItem == null)
			{
				p.grumble("External function " + functionName + " is not available", "XPST0017");
				return;
			}
			TypeHierarchy typeHierarchy = queryModule.getConfiguration().getTypeHierarchy();
			if (!functionItem.getFunctionItemType().getResultType().isSameType(func.getResultType(), typeHierarchy))
			{
				p.grumble("The declared return type of the external function (" + functionItem.getFunctionItemType().getResultType() + ") does not match the return type of the actual function (" + func.getResultType());
			}
			for (int i = 0; i < functionItem.getArity(); i++)
			{
				if (!functionItem.getFunctionItemType().getArgumentTypes()[i].isSameType(func.getArgumentTypes()[i], typeHierarchy))
				{
					p.grumble("The declared type of argument " + i + " of the external function (" + functionItem.getFunctionItemType().getArgumentTypes()[i] + ") does not match the argument type of the actual function (" + func.getArgumentTypes()[i]);
				}
			}
		}

		/// <summary>
		/// Parses one or more separator-delimited clauses, each binding a variable over an
		/// expression, into a chain of ForMemberExpression nodes. Each new clause becomes the
		/// action of the previous one, and the last clause's action is the final expression.
		/// Example: clauses a and b give a(action = b(action = final)). The outermost node is
		/// returned, wrapped by makeTracer.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			160, 243, 103, 107, 98, 103, 98, 130,
			104, 102, 104, 102, 107, 104, 164, 103,
			138, 116, 166, 104, 102, 109, 104, 99,
			138, 131, 131, 172, 104, 102, 236, 69,
			104, 38, 168
		})]
		protected internal override Expression parseForMemberExpression(XPathParser p)
		{
			Tokenizer tokenizer = p.getTokenizer();
			p.checkSyntaxExtensions("'for member'");
			int num = 0;
			ForMemberExpression firstOperand = null;
			ForMemberExpression forMemberExpression = null;
			while (true)
			{
				// Taken before the token is consumed, so each node is located at the start of its
				// clause.
				int currentTokenStartOffset = tokenizer.currentTokenStartOffset;
				p.nextToken();
				p.expect(21);
				p.nextToken();
				p.expect(201);
				string currentTokenValue = tokenizer.currentTokenValue;
				num++;
				ForMemberExpression forMemberExpression2 = new ForMemberExpression();
				p.setLocation(forMemberExpression2, currentTokenStartOffset);
				forMemberExpression2.setVariableQName(p.makeStructuredQName(currentTokenValue, ""));
				p.nextToken();
				p.expect(31);
				p.nextToken();
				forMemberExpression2.setSequence(p.parseExprSingle());
				// Declared only after its own sequence is parsed, so the variable is in scope for
				// later clauses and the final action but not for its own sequence.
				p.declareRangeVariable(forMemberExpression2);
				if (forMemberExpression != null)
				{
					forMemberExpression.setAction(forMemberExpression2);
				}
				else
				{
					firstOperand = forMemberExpression2;
				}
				forMemberExpression = forMemberExpression2;
				// Any token other than the separator ends the clause list.
				if (tokenizer.currentToken != 7)
				{
					break;
				}
			}
			p.expect(25);
			p.nextToken();
			forMemberExpression.setAction(p.parseExprSingle());
			// num counts the clauses, so exactly the variables declared above are removed.
			for (int i = 0; i < num; i++)
			{
				p.undeclareRangeVariable();
			}
			return p.makeTracer(firstOperand, firstOperand.getVariableQName());
		}
	}
}
