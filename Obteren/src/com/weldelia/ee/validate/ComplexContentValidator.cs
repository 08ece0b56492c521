/*
 * Validates the content of one element against a complex type's content-model automaton as
 * element, text and end events stream through, forwarding each event to the next receiver. The
 * constructor or setSchemaType sets the starting automaton state, and setPipelineConfiguration
 * decides whether ignorable whitespace is dropped. Each accepted child element advances the shared
 * state, records its fingerprint in previousElement and gets a child validator. When a child is
 * rejected, the element is marked locally invalid and recover keeps the downstream events well
 * formed. endElement applies fixed and default values and checks that the automaton ended in a
 * final state. supplyReasonForNonMatch builds the error messages by inspecting the edges leaving
 * the current state.
 */
using System;
using net.sf.saxon;
using java.util;
using com.weldelia;
using com.weldelia.ee;
using com.weldelia.ee.schema;
using com.weldelia.ee.schema.fsa;
using com.weldelia.ee.validate;
using net.sf.saxon.@event;
using net.sf.saxon.expr;
using net.sf.saxon.om;
using net.sf.saxon.pattern;
using net.sf.saxon.s9api;
using net.sf.saxon.type;
using net.sf.saxon.value;
using net.sf.saxon.trans;
using net.sf.saxon.tree.util;
namespace com.weldelia.ee.validate{public class ComplexContentValidator : AttributeValidator{
/// <summary>
/// Complex type whose automaton, mixed flag and attribute group drive validation; it is replaced
/// only through setSchemaType.
/// </summary>
private UserComplexType type;
private bool mixed;
private String fixedValue;
private String defaultValue;
/// <summary>
/// Current automaton state. It starts at the type's initial state, moves with each accepted child,
/// and becomes SuffixState after a suffix open-content wildcard accepts a child.
/// </summary>
private State state;
/// <summary>
/// Fingerprint of the last child accepted through an automaton edge, or -1 before any;
/// supplyReasonForNonMatch uses it to choose between the "first child", "repeated" and "after
/// element" wordings.
/// </summary>
private int previousElement;
/// <summary>
/// When true, whitespace-only text in element-only content is not passed downstream.
/// </summary>
private bool ignoreIgnorable;
/// <summary>
/// Created lazily, and only filled in mixed content when a fixed or default value exists, so that
/// endElement can compare or supply the text.
/// </summary>
private FastStringBuffer buffer;
/// <summary>
/// Set once a child start passes the fixed-value check; a default value is then no longer inserted.
/// </summary>
private bool foundChildren;
/// <summary>
/// A null declaration leaves both fixed and default null, so endElement applies neither.
/// </summary>
public ComplexContentValidator(ElementDecl declaration, UserComplexType type, Receiver next) : base( next){
  this.fixedValue = null;
  this.defaultValue = null;
  this.previousElement = -1;
  this.foundChildren = false;
  setSchemaType(type);
  if (declaration!=null) {
    this.defaultValue = declaration.getDefaultValueLexicalForm();
    AtomicSequence fixedValue = declaration.getFixedValue();
    if (fixedValue!=null) {
      this.fixedValue = fixedValue.getStringValue();
    }
  }
}
/// <summary>
/// Calling this again resets state to the type's initial state, so the content model restarts from
/// the beginning.
/// </summary>
public virtual void setSchemaType(UserComplexType type)
{
    this.type = type;
    mixed = type.isMixedContent();
    state = type.getInitialState();
    setAnnotation(type);
    setAttributeGroup(type.getCombinedAttributeGroup());
}
/// <summary>
/// Lets a rejected child still reach nextReceiver with a best-guess type annotation, so the events
/// stay balanced after an error.
/// </summary>
private void recover(NodeName elemName, AttributeMap attributes, NamespaceMap namespaces, Location location, int properties)
{
    childValidator = null;
    SchemaType reportedType = type.getContextDeterminedTypeForElement(elemName.getStructuredQName());
    // An abstract complex type has no instances that can be validated, so it is not used as the
    // reported type.
    if (reportedType!=null && (!reportedType.isComplexType() || !((ComplexType) reportedType).isAbstract())) {
      ArrayList errors = new ArrayList(1);
      // Problems found while building the validator for the guessed type are gathered in errors
      // rather than thrown; they are reported below with the non-fatal flag.
      childValidator = ContentValidator.makeValidator(null,
        elemName.getStructuredQName(), location, getValidationContext(), reportedType,
        8, getPipelineConfiguration(), nextReceiver, errors);

      // Report problems with the target type as warnings

        for (Iterator iter = errors.iterator(); iter.hasNext();) {
            ValidationFailure err = (ValidationFailure)iter.next();
            reportValidationError(err, false, location);
        }

    }
    // When there is no usable context-determined type or no validator could be made, the child is
    // treated as xs:anyType.
    if (childValidator==null) {
      reportedType = AnyType.getInstance();
      childValidator = new AnyTypeValidator(nextReceiver);
    }
    nextReceiver.startElement(elemName, (SchemaType)reportedType, attributes, namespaces, location, properties);
}
/// <summary>
/// Builds a human-readable reason why a child (or, when child is null, the end of content) is not
/// allowed in the current state. Specific checks set done; if none of them applies, the final block
/// lists what the state would accept.
/// </summary>
private String supplyReasonForNonMatch(NodeName child)
{
  // A null child means end of content; -1 then never equals a real fingerprint.
  int fingerprint = child!=null ? child.obtainFingerprint(getNamePool()) : -1;

  FastStringBuffer sb = new FastStringBuffer(FastStringBuffer.C64);
  if (getContainingElement()!=null) {
    sb.append("In content of " + getContainingElementName() + ": ");
  }

  bool done = false;

  if (child == null) {
    // This means end of content
    if (previousElement == -1) {
      sb.append("Empty content is not allowed. ");
    } else {
      sb.append("The content is incomplete. ");
      // See if we can say what is expected
      try {
      StructuredQName possibleFollower = null;
      HashSet followers = new HashSet();
      // Collects element edges whose target state is final, that is, single elements that would
      // complete the content.
      for (Iterator iter = state.getEdges(); iter.hasNext();) {
        Edge e = (Edge)iter.next();
        if (e.getParticle() is ElementParticle) {
          StructuredQName elemName = e.getParticle().getTargetComponentName();
          int fp = ((ElementParticle)e.getParticle()).getDeclaration().getFingerprint();
          AutomatonState nextState = state.getTransition(fp, type).getTargetState();
          if (nextState.isFinalState()) {
            followers.add(elemName);
            if (possibleFollower == null) {
              possibleFollower = elemName;
            }
          }
        }
      }
      // The wording depends on the count: one name is named, two to five are listed, and more than
      // five are reduced to one example. For instance, three followers give "one of: a, b, c".
      if (!followers.isEmpty()) {
        if (followers.size() == 1) {
          sb.append("It would be valid if followed by " +
                  Err.wrap(java.lang.CharSequence.Cast(possibleFollower.getEQName()), Err.ELEMENT) + ". ");
        } else if (followers.size() > 5) {
          sb.append("It would be valid if followed by another element, for example " +
                  Err.wrap(java.lang.CharSequence.Cast(possibleFollower.getEQName()), Err.ELEMENT) + ". ");
        } else {
          sb.append("It would be valid if followed by one of: ");
          bool first = true;
          for (Iterator iter = followers.iterator(); iter.hasNext();) {
            StructuredQName elem = (StructuredQName)iter.next();
            if (!first) {
              sb.append(", ");
            }
            sb.append(Err.wrap(java.lang.CharSequence.Cast(elem.getEQName()), Err.ELEMENT));
            first = false;
          }
          sb.append(". ");
        }
        done = true;
      }
      } catch (MissingComponentException){}
    }
  } else if (state is SuffixState) {
    sb.append("The content model does not allow element " + Err.wrap(java.lang.CharSequence.Cast(child.getStructuredQName().getEQName()), Err.ELEMENT) + " to appear after an element that matches the suffix open content wildcard. ");
    done = true;
  } else {
    sb.append("The content model does not allow element " + Err.wrap(java.lang.CharSequence.Cast(child.getStructuredQName().getEQName()), Err.ELEMENT));
    if (previousElement == -1) {
      sb.append(" to appear as the first child. ");
    } else if (previousElement == fingerprint) {
      try {
      int card = type.getElementParticleCardinality(fingerprint, false);
        if (Cardinality.allowsMany(card)) {
          sb.append(" to appear this many times. ");
        } else {
          sb.append(" to appear more than once. ");
        }
      } catch (MissingComponentException){
      sb.append(" to appear more than once. ");
  }
    done = true;
   } else {
    sb.append(" to appear immediately after element " + Err.wrap(java.lang.CharSequence.Cast(getNamePool().getClarkName(previousElement)), Err.ELEMENT) + ". ");
    }

    // If possible, work out what elements would have been acceptable next in
    // the sequence

    try {
    // Only when the child is declared somewhere in the type does the code look for elements that,
    // taken from the current state, lead to a state where the child is accepted.
    if (!done && type.getElementParticleType(fingerprint, false) != null) {
      StructuredQName possiblePreceder = null;
      HashSet followers = new HashSet();
      for (Iterator iter = state.getEdges(); iter.hasNext();) {
        Edge e = (Edge)iter.next();
        if (e.getParticle() is ElementParticle) {
          StructuredQName elemName = e.getParticle().getTargetComponentName();
          int fp = ((ElementParticle)e.getParticle()).getDeclaration().getFingerprint();
          AutomatonState nextState = state.getTransition(fp, type).getTargetState();
          if (nextState.getTransition(fingerprint, type) != null) {
            followers.add(elemName);
            if (possiblePreceder == null) {
              possiblePreceder = elemName;
            }
          }
        }
      }
      if (!followers.isEmpty()) {
        if (followers.size() == 1) {
          sb.append("It must be preceded by " +
                  Err.wrap(java.lang.CharSequence.Cast(possiblePreceder.getEQName()), Err.ELEMENT) + ". ");
        } else if (followers.size() > 5) {
          sb.append("It must be preceded by another element, for example " +
                  Err.wrap(java.lang.CharSequence.Cast(possiblePreceder.getEQName()), Err.ELEMENT) + ". ");
        } else {
          sb.append("It must be preceded by one of: ");
          bool first = true;
          for (Iterator iter = followers.iterator(); iter.hasNext();) {
            StructuredQName elem = (StructuredQName)iter.next();
            if (!first) {
              sb.append(", ");
            }
            // Names in the child's own namespace are shown by local part only, which keeps the
            // list short.
            if (elem.getURI().Equals(child.getURI())) {
              sb.append(Err.wrap(java.lang.CharSequence.Cast(elem.getLocalPart()), Err.ELEMENT));
            } else {
              sb.append(Err.wrap(java.lang.CharSequence.Cast(elem.getEQName()), Err.ELEMENT));
            }
            first = false;
          }
          sb.append(". ");
        }
        done = true;
      }
    }
      }catch (MissingComponentException) {}
    // A local-name match on an element edge in another namespace usually points to a namespace
    // mistake; only the first such edge is reported.
    if (!done) {

      // Check if there is an element of that name in a different namespace

      String lname = child.getLocalPart();
      String uri = child.getURI();
      for (Iterator iter = state.getEdges(); iter.hasNext();) {
        Edge e = (Edge)iter.next();
        if (e.getParticle() is ElementParticle) {
          String name = ((ElementParticle) e.getParticle()).getName();
          if (name.Equals(lname)) {
            String expectedURI = ((ElementParticle) e.getParticle()).getNamespaceURI();
            sb.append("The element is in " + (!"".Equals(uri) ? "namespace " + uri : "no namespace") +
                " but it should be in " +
                (!"".Equals(expectedURI) ? "namespace " + expectedURI : "no namespace") +
                ". ");
            done = true;
            break;
          }
        }
      }
    }

    // Check whether the element would match the wildcard but not match against the content type

    if (!done) {
      Wildcard wild = type.getOpenContentWildcard();
      if (wild != null) {
        String reason = wild.reasonForNonMatch(child, true, getConfiguration(), type);
        if (reason != null) {
          sb.append("It does not match the open content wildcard: ");
          sb.append(reason);
        }
      }
    }

  } // end of non-empty child case

  // Generic fallback: describes every element and wildcard edge leaving the current state.
  if (!done) {

    // Report the content that would have been allowed at this point

    HashSet expectedElementNames = new HashSet();
    StructuredQName expectedElementName = null;
    HashSet expectedElementNamespaces = new HashSet();
    String singleUri = null;
    for (Iterator iter = state.getEdges(); iter.hasNext();) {
      Edge e = (Edge)iter.next();
      if (e.getParticle() is ElementParticle) {
        expectedElementName = e.getParticle().getTargetComponentName();
        expectedElementNames.add(((ElementParticle)e.getParticle()).getDisplayName());
        // Keeps the namespace of the last element edge; it is used only when all expected elements
        // share one namespace.
        singleUri = ((ElementParticle)e.getParticle()).getNamespaceURI();
        expectedElementNamespaces.add(singleUri);
      }
    }
    HashSet expectedWildcards = new HashSet();
    for (Iterator iter = state.getEdges(); iter.hasNext();) {
      Edge e = (Edge)iter.next();
      if (e.getParticle() is ElementWildcard) {
        expectedWildcards.add(((ElementWildcard)e.getParticle()).getWildcard());
      }
    }

    if (expectedElementNames.isEmpty() && expectedWildcards.isEmpty()) {
      if (previousElement == -1) {
        sb.append("In fact, nothing is allowed: the type has no valid instances. ");
      } else {
        sb.append("No further elements are allowed at this point. ");
      }
    } else {

      if (!expectedElementNames.isEmpty()) {
        if (expectedElementNames.size() == 1) {
          sb.append("Expected ");
          sb.append(Err.wrap(java.lang.CharSequence.Cast(expectedElementName.getEQName()), Err.ELEMENT));
          if (state.isFinalState()) {
            sb.append(" or nothing");
          }
          sb.append(". ");
        } else {
          bool inOneNamespace = (expectedElementNamespaces.size() == 1);
          sb.append("The following elements would be valid here");
          if (inOneNamespace) {
            sb.append(", all in ");
            sb.append(!"".Equals(singleUri) ? "namespace " + singleUri : "no namespace");
          }
          sb.append(": ");
          // At most ten names are printed; for example, 13 expected names print ten followed by ",
          // and 3 others".
          int count = 0;
          for (Iterator iter = expectedElementNames.iterator(); iter.hasNext();) {
            String s = (String)iter.next();
            if (count >= 10) {
              sb.append(", and " + (expectedElementNames.size() - 10) + " others");
              break;
            }
            if (count++ > 0) {
              sb.append(", ");
            }
            if (inOneNamespace) {
              // With a single namespace already stated, any prefix is stripped from each display
              // name.
              int colon = s.IndexOf(':');
              if (colon < 0) {
                sb.append(s);
              } else {
                sb.append(s.Substring(colon + 1));
              }
            } else {
              sb.append(s);
            }
          }
          if (state.isFinalState()) {
            sb.append(" (or nothing)");
          }
          sb.append(". ");
        }
      }

      // At end of content, wildcards are only mentioned; for a real child, one wildcard explains
      // its own mismatch.
      if (child == null) {
        if (!expectedWildcards.isEmpty()) {
          if (!expectedElementNames.isEmpty()) {
            sb.append("Alternatively, an element that matches ");
          } else {
            sb.append("Expected an element that matches ");
          }
          if (expectedWildcards.size() == 1) {
            sb.append("the");
          } else {
            sb.append("an");
          }
          sb.append(" <xs:any> wildcard. ");
        }
      } else if (expectedWildcards.size() == 1) {
        for (Iterator iter = expectedWildcards.iterator(); iter.hasNext();) {
          Wildcard wild = (Wildcard)iter.next();
          sb.append("There is an <xs:any> wildcard, but it does not match: ");
          sb.append(wild.reasonForNonMatch(child, true, getConfiguration(), type));
        }
      } else if (expectedWildcards.size() > 1) {
        sb.append("There are several <xs:any> wildcards, but none of them match. ");
      }
    }
  }

  return sb.toString();

}
/// <summary>
/// Nil checking runs first. Mixed content forwards all text. In element-only content only
/// whitespace is accepted, and other text is reported as error cvc-complex-type 2.3 and not
/// forwarded.
/// </summary>
public override void characters(java.lang.CharSequence chars, Location locationId, int properties)
{
    checkNoCharactersWhenNil(locationId);
    if (mixed) {
      // The characters must be accumulated if there is a fixed or default value
      if (fixedValue!=null || defaultValue!=null) {
        if (buffer==null) {
          buffer = new FastStringBuffer(chars.length());
        }
        buffer.cat(chars);
      }
      nextReceiver.characters(chars, locationId, properties);
  } else {
      if (net.sf.saxon.value.Whitespace.isWhite(chars)) {
        if (!ignoreIgnorable) {
          nextReceiver.characters(chars, locationId, properties);
        }
      } else {
        String message = "The content model for " + getContainingElementName() + " does not allow character content";
        ValidationFailure err = new ValidationFailure(message);
        err.setSchemaType(type);
        err.setConstraintReference(1, "cvc-complex-type", "2.3");
        reportValidationError(err, true, locationId);
      }
    }
  }
public override void setPipelineConfiguration(PipelineConfiguration pipe)
{
  base.setPipelineConfiguration(pipe);
  // Any space-stripping rule other than the no-elements rule makes whitespace in element-only
  // content ignorable.
  ignoreIgnorable = (getConfiguration().getParseOptions().getSpaceStrippingRule()!=NoElementsSpaceStrippingRule.getInstance());
}
public override SchemaType getSchemaType()
{
return type;
}
/// <summary>
/// Once the element is locally invalid, the automaton is no longer consulted and every child goes
/// through recover.
/// </summary>
public override void startElement(NodeName elemName, SchemaType elemType, AttributeMap attributes, NamespaceMap namespaces, Location location, int properties)
{
    if (locallyInvalid) {
      recover(elemName, attributes, namespaces, location, properties);
    } else {
      // Fixed content is text only, so any child element violates cvc-elt 5.2.2.1.
      if (fixedValue != null) {
        String msg = "Element " + Err.wrap(java.lang.CharSequence.Cast(elemName.getDisplayName()), Err.ELEMENT) +
            " cannot appear here, because the containing " + getContainingElementName() + " element has fixed content";
        ValidationFailure err = new ValidationFailure(msg);
        err.setConstraintReference(1, "cvc-elt", "5.2.2.1");
        err.setSchemaType(type);
        reportValidationError(err, true, location);
        locallyInvalid = true;
        recover(elemName, attributes, namespaces, location, properties);
        return;
      }
      foundChildren = true;
      int fingerprint = elemName.obtainFingerprint(getNamePool());
      // A null edge means that no particle of the content model accepts this name in the current
      // state.
      Edge edge = state.getTransition(fingerprint, type);
      if (edge == null) {

        FiniteStateMachine fsa = type.getFiniteStateMachine();
        Wildcard wild = fsa.getOpenContentWildcard();

        // Open content: in interleave mode a matching element is accepted anywhere without moving
        // the automaton. In suffix mode it is accepted only in a final state, and the switch to
        // SuffixState then rejects any later content-model element.
        if (wild!=null && wild.matches(elemName, true, getConfiguration(), type)) {
          // The element matches the open content wildcard
         if (fsa.isOpenContentInterleaved()) {
            childValidator = new LaxValidator(getNextReceiver());
            SchemaType elementType = processWildcardTerm(wild, elemName, location);
            base.startElement(elemName, elementType, attributes, namespaces, location, properties);
            return;
         } else if (state.isFinalState()) {
            state = SuffixState.getInstance();
            childValidator = new LaxValidator(getNextReceiver());
            SchemaType elementType = processWildcardTerm(wild, elemName, location);
            base.startElement(elemName, elementType, attributes, namespaces, location, properties);
            return;
         }
        }

        String message = supplyReasonForNonMatch(elemName);
        ValidationFailure err = new ValidationFailure(message);
        err.setConstraintReference(1, "cvc-complex-type", "2.4");
        err.setSchemaType(type);
        reportValidationError(err, true, location);
        locallyInvalid = true;
        recover(elemName, attributes, namespaces, location, properties);
        return;
      } else {
        try {
          // Recorded before the transition is attempted, so a failed transition still counts as
          // the previous element.
          previousElement = fingerprint;
          state = edge.makeTransition(state);
        } catch (ValidationException e) {
          String message = e.getMessage();
          if (getContainingElement() != null) {
            message = ("In content of " + getContainingElementName() + ": " + message);
          }
          ValidationFailure err = e.getValidationFailure();
          err.setSchemaType(type);
          reportValidationError(err, true, location);
          locallyInvalid = true;
          recover(elemName, attributes, namespaces, location, properties);
          return;
        }
        // The edge's term decides the child's validator: an element declaration gets its own
        // validator and annotation, and a wildcard gets processWildcardTerm, with a LaxValidator
        // if none was set.
        Term term = edge.getTerm();
        SchemaType elementType;
        if (term is ElementDecl) {
          ElementDecl ed = (ElementDecl)term;
          makeChildValidator(ed, elemName.getStructuredQName(), location, 0);
          childValidator.setContainingElement(ed.getComponentName(), location);
          elementType = childValidator.getAnnotation();
        } else {
          Wildcard wild = (Wildcard) term;
          elementType = processWildcardTerm(wild, elemName, location);
          if (childValidator == null) {
            childValidator = new LaxValidator(getNextReceiver());
          }
        }
        base.startElement(elemName, elementType, attributes, namespaces, location, properties);
      }
    }
  }
protected internal override ContentValidator getChildValidator()
{
    return childValidator;
}
/// <summary>
/// Fixed-value checks come first; a nilled element with a fixed value is reported and closed at
/// once, skipping the final-state check.
/// </summary>
public override void endElement()
{
  if (fixedValue != null) {
    if (isNilled()) {
      string message = "The " + getContainingElementName() + " has a fixed value so it must not be nil";
      ValidationFailure err = new ValidationFailure(message);
      err.setConstraintReference(1, "cvc-elt", "3.2.2");
      err.setSchemaType(type);
      reportValidationError(err, true, getContainingElementLocationId());
      nextReceiver.endElement();
      return;
    }
    // When nothing was buffered, the fixed value is emitted through characters so that the
    // downstream tree receives it as content.
    if (buffer == null || buffer.isEmpty()) {
      characters(java.lang.CharSequence.Cast(fixedValue), net.sf.saxon.expr.parser.Loc.NONE, 0);
    } else {
      // The comparison is exact, with no whitespace normalisation; "5" and " 5" are reported as
      // different.
      if (!buffer.toString().Equals(fixedValue)) {
        string message = "The content of " + getContainingElementName() +
            " differs from the fixed value defined in the schema. Fixed value is " +
            Err.wrap(java.lang.CharSequence.Cast(fixedValue), Err.VALUE) + ", actual value is " +
            Err.wrap(java.lang.CharSequence.Cast(buffer), Err.VALUE);
        ValidationFailure err = new ValidationFailure(message);
        err.setSchemaType(type);
        err.setConstraintReference(1, "cvc-elt", "5.2.2.2");
        reportValidationError(err, true, getContainingElementLocationId());
      }
    }
  }

   // A default value is supplied only when no child element was accepted and no text was buffered.
   if (defaultValue!=null && !foundChildren) {
     if (buffer==null || buffer.isEmpty()) {
       characters(java.lang.CharSequence.Cast(defaultValue), net.sf.saxon.expr.parser.Loc.NONE, 0);
     }
   }

    // Not being in a final state means the content ended early. The check is skipped for nilled or
    // already-invalid elements so that a single error is not reported twice.
    if (!state.isFinalState() && !isNilled() && !locallyInvalid) {
      String message = supplyReasonForNonMatch(null);
      ValidationFailure err = new ValidationFailure(message);
      err.setSchemaType(type);
      err.setConstraintReference(1, "cvc-complex-type", "2.4");
      reportValidationError(err, true, getContainingElementLocationId());
    }
    nextReceiver.endElement();
  }
}}
