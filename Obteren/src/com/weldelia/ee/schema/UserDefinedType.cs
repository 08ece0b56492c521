/*
 * Abstract base for schema types defined by the user. It holds the type's name and fingerprint, a
 * reference to its base type, its derivation method, a bit mask of final prohibitions and the set
 * of complex types that extend it. Subclasses answer the simple, atomic and ID questions,
 * validation and atomization. This class builds complex-ness, anonymity, readable descriptions,
 * base-type lookup and name walking on top of those answers and its own state. setTypeName,
 * setBaseTypeReference and setDerivationMethodName fill in the state that the getters read later.
 */
using System;

using net.sf.saxon;

using net.sf.saxon.expr;

using net.sf.saxon.lib;

using net.sf.saxon.om;

using net.sf.saxon.trans;

using net.sf.saxon.type;

using net.sf.saxon.value;

using java.util;

namespace com.weldelia.ee.schema
{
	public abstract class UserDefinedType : SchemaStructure, UserSchemaComponent, net.sf.saxon.type.SchemaComponent, net.sf.saxon.type.SchemaType
	{
		/// <summary>
		/// Bit mask of blocked derivation methods, using the same codes as derivation.
		/// allowsDerivation passes only when no bit overlaps: a mask of 2 blocks code 2 but allows
		/// code 1.
		/// </summary>
		protected internal int finalProhibitions = 0;
		private TypeReference baseTypeReference = null;
		private net.sf.saxon.om.StructuredQName containingDeclarationName = null;
		private bool declarationIsElement = true;
		/// <summary>
		/// Starts at 1, which is the code setDerivationMethodName gives to "restriction".
		/// </summary>
		private int derivation = 1;
		/// <summary>
		/// -1 means no name has been assigned. isAnonymousType and getDescription both check for
		/// this value.
		/// </summary>
		private int fingerprint = -1;
		private net.sf.saxon.om.StructuredQName qName = null;
		/// <summary>
		/// Stays null until registerExtensionType or setExtendedTypes runs.
		/// </summary>
		protected internal java.util.Set extendedTypes;
		
		public UserDefinedType() : base()
		{
		}
		
		public virtual int getBlock()
		{
			return 0;
		}
		
		public virtual int getBaseTypeFingerprint()
		{
			if (this.baseTypeReference != null)
			{
				return this.baseTypeReference.getTargetFingerprint();
			}
			else
			{
				// Returns -1 when there is no base reference, matching the fingerprint used for
				// unnamed types.
				return -1;
			}
		}
		
		public abstract bool validate(SchemaCompiler sc);
		
		public abstract net.sf.saxon.om.Function getComponentAsFunction();
		
		public abstract bool isSimpleType();
		
		public abstract bool isAtomicType();
		
		public abstract void analyzeContentExpression(net.sf.saxon.expr.Expression expression, int kind);
		
		public abstract net.sf.saxon.om.AtomicSequence atomize(net.sf.saxon.om.NodeInfo node);
		
		public abstract bool isIdType();
		
		public abstract bool isIdRefType();
		
		public virtual java.util.Set getExtensionTypes()
		{
			if (this.extendedTypes == null)
			{
				// Callers get an empty set rather than null when no extension has been registered.
				return java.util.Collections.emptySet();
			}
			return this.extendedTypes;
		}
		
		public bool isComplexType()
		{
			bool _isSimpleType = this.isSimpleType();
			
			return !_isSimpleType;
		}
		
		public virtual bool isAnonymousType()
		{
			// Anonymous when no fingerprint is set, or when the name sits in the reserved
			// anonymous-type namespace. The first test short-circuits, so the name is not read
			// when the fingerprint is -1.
			return fingerprint == -1 || getTargetNamespace().Equals("http://ns.weldelia.com/anonymous-type");
		}
		
		public virtual net.sf.saxon.om.StructuredQName getTypeName()
		{
			return qName;
		}
		
		public virtual string getEQName()
		{
			return null;
		}
		
		public virtual string getName()
		{
			return getTypeName().getLocalPart();
		}
		
		public virtual string getDisplayName()
		{
			return getTypeName().getDisplayName();
		}
		
		public virtual string getTargetNamespace()
		{
			return getTypeName().getURI();
		}
		
		public virtual int getFingerprint()
		{
			return fingerprint;
		}
		
		public virtual net.sf.saxon.om.NamePool getNamePool()
		{
			return getConfiguration().getNamePool();
		}
		
		public virtual void setTypeName(net.sf.saxon.om.StructuredQName name, int fingerprint)
		{
			this.qName = name;
			this.fingerprint = fingerprint;
		}

		public virtual string getDescription()
		{
			int fp = getFingerprint();
			net.sf.saxon.om.NamePool namePool = getNamePool();
			
			// Tries three labels in order. A real name gives its EQName. Otherwise the enclosing
			// element or attribute declaration is used. Otherwise the source location is used.
			if (fp != - 1 && !(getTypeName().hasURI("http://ns.weldelia.com/anonymous-type")))
			{
				return getTypeName().getEQName();
			}
			else if (containingDeclarationName != null)
			{
				return "of " + (declarationIsElement?"element ":"attribute ") + containingDeclarationName.getDisplayName();
			}
			else
			{
				string uri = getSystemId();
				
				if (uri == null)
				{
					return namePool.getEQName(fp);
				}
				else
				{
					int q = uri.LastIndexOf('/');
					string s1 = (q < 0) ? uri : uri.Substring(1 + q);
					return "at " + s1 + "#" + getLineNumber();
				}
			}
		}
		
		public virtual net.sf.saxon.type.SchemaType getBaseType()
		{
			// With no base reference, the type falls back to the built-in anySimpleType or
			// anyType, depending on isSimpleType.
			if (this.baseTypeReference == null)
			{
				if (isSimpleType())
				{
					return net.sf.saxon.type.AnySimpleType.getInstance();
				}
				else
				{
					return net.sf.saxon.type.AnyType.getInstance();
				}
			}
			else
			{
				try
				{
					return (net.sf.saxon.type.SchemaType) this.baseTypeReference.getTarget();
				}
				catch (net.sf.saxon.type.MissingComponentException e)
				{
					// An unresolved base reference is rethrown as an unchecked
					// IllegalStateException, so callers need not declare the checked exception.
					throw new java.lang.IllegalStateException(e);
				}
			}
		}
		
		public virtual void setBaseTypeReference(TypeReference baseType)
		{
			this.baseTypeReference = baseType;
		}
		
		public virtual TypeReference getBaseTypeReference()
		{
			return this.baseTypeReference;
		}
		
		public virtual net.sf.saxon.om.StructuredQName getStructuredQName()
		{
			return qName;
		}
		
		public virtual void setDerivationMethodName(string method)
		{
			// Maps the names to distinct bits: restriction 1, extension 2, union 4, list 8. This
			// lets them be tested against finalProhibitions. Any other name throws
			// SchemaException.
			switch (method)
			{
				case "restriction":
					derivation = 1;
					break;
				case "union":
					derivation = 4;
					break;
				case "list":
					derivation = 8;
					break;
				case "extension":
					derivation = 2;
					break;
				default:
					throw new net.sf.saxon.type.SchemaException("Unknown derivation method: " + method);
			}
		}
		
		public virtual int getDerivationMethod()
		{
			return derivation;
		}
		
		public virtual void setDerivationMethod(int method)
		{
			this.derivation = method;
		}
		
		public virtual bool allowsDerivation(int derivation)
		{
			return (finalProhibitions & derivation) == 0;
		}
		
		public virtual int getFinalProhibitions()
		{
			return finalProhibitions;
		}
		
		public virtual void setFinalProhibitions(int finalValue)
		{
			this.finalProhibitions = finalValue;
		}
		
		public virtual void checkTypeDerivationIsOK(net.sf.saxon.type.SchemaType type, int block)
		{
			// Casts this to ComplexType, so the call only succeeds on complex subclasses. The
			// check itself is done by UserComplexType.checkTypeDerivation.
			UserComplexType.checkTypeDerivation((net.sf.saxon.type.ComplexType) this, type, block);
		}
		
		public virtual void setContainingDeclaration(net.sf.saxon.om.StructuredQName declarationName, bool isElement)
		{
			this.containingDeclarationName = declarationName;
			this.declarationIsElement = isElement;
		}
		
		public virtual net.sf.saxon.om.StructuredQName getContainingDeclarationName()
		{
			return containingDeclarationName;
		}
		
		public virtual bool containingDeclarationIsElement()
		{
			return declarationIsElement;
		}
		
		public override string toString()
		{
			return (isComplexType() ? "ComplexType " : "SimpleType ") + getDescription();
		}
		
		protected internal virtual void registerExtensionType(UserComplexType derived)
		{
			if (this.extendedTypes == null)
			{
				// The set is created lazily on the first registered extension.
				this.extendedTypes = new java.util.HashSet(5);
			}
			this.extendedTypes.add(derived);
		}
		
		public virtual void setExtendedTypes(java.util.Set types)
		{
			this.extendedTypes = types;
		}
		
		public static bool isSameURI(string s1, string s2)
		{
			// A null on either side gives false, even when both are null.
			if (s1 == null || s2 == null)
			{
				return false;
			}
			else if (s1.Equals(s2))
			{
				return true;
			}
			else
			{
				if (s1.StartsWith("file:///"))
					s1 = "file:/" + s1.Substring(8);
				
				if (s2.StartsWith("file:///"))
					s2 = "file:/" + s2.Substring(8);
				
				return s1.Equals(s2);
			}
		}
		
		public virtual bool isSameType(net.sf.saxon.type.SchemaType other)
		{
			if (this == other)
			{
				return true;
			}
			else if (other is UserDefinedType)
			{
				UserDefinedType udt = (UserDefinedType) other;
				// Two user-defined types match only when they share a fingerprint and
				// hasSameLocation agrees. Any other type is compared by fingerprint alone.
				return getFingerprint() == other.getFingerprint() && hasSameLocation(udt);
			}
			else
			{
				return getFingerprint() == other.getFingerprint();
			}
		}
		
		public virtual net.sf.saxon.type.SchemaType getNearestNamedType()
		{
			net.sf.saxon.type.SchemaType type = this;
			// Follows base types upward until it reaches a named type. Unreferenced types end at
			// the named built-in anyType or anySimpleType.
			while (type.isAnonymousType())
			{
				type = type.getBaseType();
			}
			return type;
		}
	}
}
