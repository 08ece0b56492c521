namespace net.obteren.format
{
	using Serializable = java.io.Serializable;
	using ArrayList = java.util.ArrayList;
	using Collection = java.util.Collection;
	using Consumer = java.util.function.Consumer;
	using Iterable = java.lang.Iterable;
	using Iterator = java.util.Iterator;
	using List = java.util.List;
	using Spliterator = java.util.Spliterator;
	using BaseXmlProperty = net.obteren.document.xml.BaseXmlProperty;
	using TinyAttribute = net.obteren.env.xml.TinyAttribute;
	using TinyDocument = net.obteren.env.xml.TinyDocument;
	using TinyElement = net.obteren.env.xml.TinyElement;
	using SignatureAttribute = IKVM.Attributes.SignatureAttribute;
	using SerializationInfo = System.Runtime.Serialization.SerializationInfo;
	using StreamingContext = System.Runtime.Serialization.StreamingContext;
	using XmlElement = javax.xml.bind.annotation.XmlElementAttribute;
	using XmlRootElement = javax.xml.bind.annotation.XmlRootElementAttribute;

	/// <summary>
	/// A package-relationship list part.
	/// </summary>
	[XmlRootElement(name = "Relationships")]
	[SignatureAttribute("Lnet/windward/document/xml/BaseXmlProperty;Ljava/lang/Iterable<Lnet/windward/format/Relationship;>;Ljava/io/Serializable;")]
	[System.Serializable]
	public class RelationshipsPart : BaseXmlProperty, Iterable, System.Collections.IEnumerable, Serializable.__Interface, System.Runtime.Serialization.ISerializable
	{
		private new void InitBlock()
		{
			relationshipList = new ArrayList();
		}


		/// <summary>
		/// shows the existence of a relationship to another part.
		/// </summary>
		[XmlElement(name = "Relationship")]
		[SignatureAttribute("Ljava/util/List<Lnet/windward/format/Relationship;>;")]
		private List relationshipList;

		/// <summary>
		/// The attribute that points to the relationship namespace.
		/// </summary>
		internal static readonly TinyAttribute NAMESPACE = new TinyAttribute("xmlns", "http://schemas.openxmlformats.org/package/2006/relationships");

		/// <returns> the relationship of the given type, or {@code null} if none </returns>
		public virtual Relationship getRelationshipByType(string type)
		{
			Iterator iter = iterator();
			while (iter.hasNext())
			{
				Relationship rel = (Relationship)iter.next();
				// Only the first relationship of the given type is returned. getCountOfType
				// reports how many exist.
				if (rel.getType().Equals(type))
				{
					return rel;
				}
			}
			return null;
		}

		/// <param name="target"> the target attribute. </param>
		/// <returns> the relationship of the target, or {@code null} if none
		/// (assumes target without blackslashes at start or ends). </returns>
		public virtual Relationship getRelationshipByPartialTarget(string target)
		{
			// Backslashes become forward slashes on both sides, and surrounding whitespace is
			// trimmed, so "word\media\a.png" and "word/media/a.png" compare equal.
			target = target.Replace("\\", "/").Trim();

			for (Iterator iter = relationshipList.iterator(); iter.hasNext();)
			{
				Relationship rel = (Relationship)iter.next();
				string tg = rel.getTarget().Replace("\\", "/").Trim();
				if (tg.EndsWith(target, System.StringComparison.Ordinal))
				{
        // make sure that we didn't match     media/header22.xml to ...  rd22.xml
				int idx = tg.Length - target.Length - 1;
				// idx is the index of the character just before the matched suffix, so a match
				// counts only at a path-segment boundary. For tg "media/header22.xml" and target
				// "header22.xml", idx = 18 - 12 - 1 = 5, and tg[5] is '/', so it matches. For
				// target "rd22.xml", idx = 9, and tg[9] is 'd', so it is rejected. When target
				// equals the whole of tg, idx is -1.
				if (idx <= 0 || tg[idx] == '/')
				{
					return rel;
				}
				// The suffix matched inside a name rather than at a boundary. After the trap call
				// the search goes on with the next relationship.
				net.obteren.env.TRAP.trap();
				}
			}
			return null;
		}

		/// <param name="target"> the target attribute. </param>
		/// <param name="ignoreExt"> true to compare the targets without their file extensions. </param>
		/// <returns> the relationship of the target, or {@code null} if none. </returns>
		public virtual Relationship getRelationshipByPartialTarget(string target, bool ignoreExt)
		{
			// Without the flag the search is the plain suffix match, so extensions must match as
			// well.
			if (!ignoreExt)
			{
				return getRelationshipByPartialTarget(target);
			}

			target = target.Replace("\\", "/").Trim();
			// An extension is removed only when the text from the dot to the end is at most 5
			// characters, a dot plus up to four letters. For "image1.jpeg", pos = 6 and 11 - 6 =
			// 5, so it becomes "image1". For the search target the first dot is used.
			int pos = target.IndexOf('.');
			if (pos >= 0 && target.Length - pos <= 5)
			{
				target = target.Substring(0, pos);
			}

			for (Iterator iter = relationshipList.iterator(); iter.hasNext();)
			{
				Relationship rel = (Relationship)iter.next();
				string tg = rel.getTarget().Replace("\\", "/").Trim();
				// For stored targets the last dot is used, so the folder part of a path does not
				// count as an extension.
				pos = tg.LastIndexOf('.');
				if (pos >= 0 && tg.Length - pos <= 5)
				{
					tg = tg.Substring(0, pos);
				}
				if (tg.EndsWith(target, System.StringComparison.Ordinal))
				{
					// make sure that we didn't match     media/header22 to ...  rd22
					int idx = tg.Length - target.Length - 1;
					// This is the same boundary rule as the overload without the extension flag,
					// applied here to the names with their extensions removed.
					if (idx <= 0 || tg[idx] == '/')
					{
						return rel;
					}
					net.obteren.env.TRAP.trap();
				}
			}
			return null;
		}



		/// <summary>
		/// return an XML document representing this relationships part.
		/// </summary>
		/// <returns> the XML document. </returns>
		public virtual TinyDocument generateOpenXML()
		{
			// The root is built from text with the namespace already in it, so the relationship
			// elements added below sit in the package-relationships namespace.
			TinyDocument doc = TinyDocument.loadFromUtf8String(string.Format("<Relationships {0}=\"{1}\"/>", NAMESPACE.getQualifiedName(), NAMESPACE.getValue()));
			TinyElement root = doc.getRootElement();

			root.addAttribute(NAMESPACE.getQualifiedName(), NAMESPACE.getValue());

			for (Iterator iter = iterator(); iter.hasNext();)
			{
				Relationship rel = (Relationship)iter.next();
				root.addElement(rel.generateOpenXML().getRootElement());
			}

			return doc;
		}

		/// <summary>
		/// Constructs a new relationships part with no relationships.
		/// </summary>
		public RelationshipsPart()
		{
			InitBlock();
		}

		/// <summary>
		/// Copy constructor. Performs a deep copy, except the relationship objects in the
		/// new instance will be the same as those in the copied instance.
		/// </summary>
		/// <param name="src"> the source relationships part to copy from. </param>
		public RelationshipsPart(RelationshipsPart src)
		{
			InitBlock();
			// The new list is separate, so adding or removing in the copy leaves the source
			// unchanged. The Relationship objects themselves are shared, so edits to one show in
			// both.
			this.relationshipList = new ArrayList(src.relationshipList);
		}

		/// <returns> whether there are any relationships in this relationship set. </returns>
		public virtual bool isEmpty()
		{
			return size() == 0;
		}

		/// <summary>
		/// Add all the relationships from the relationships part
		/// </summary>
		/// <param name="p"> relationship part we are copying from </param>
		public virtual void addAllRelationships(RelationshipsPart p)
		{
			for (Iterator iter = p.iterator(); iter.hasNext();)
			{
				Relationship rel = (Relationship)iter.next();
				addRelationship(rel);
			}
		}

		/// <summary>
		/// Overriden to include the relationships in the test.
		/// </summary>
		public override bool equals(object o)
		{
			if (this == o)
			{
				return true;
			}
			if (o == null || this.GetType() != (object)o.GetType())
			{
				return false;
			}

			RelationshipsPart that = (RelationshipsPart)o;

			// List equality compares the relationships in order, so two parts holding the same
			// links in a different order are not equal. hashCode uses the same list, which keeps
			// the two consistent.
			if (!relationshipList.equals(that.relationshipList))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Overriden to include the relationships in the hashcode.
		/// </summary>
		public override int hashCode()
		{
			return relationshipList.hashCode();
		}

		/// <returns> an iterator over the relationships in this part. </returns>
		[SignatureAttribute("()Ljava/util/Iterator<Lnet/windward/format/Relationship;>;")]
		public virtual Iterator iterator()
		{
			// Each call wraps a fresh iterator over the backing list. Its remove() therefore
			// deletes from this part.
			return new RelationshipIterator(this);
		}

		[SignatureAttribute("Ljava/lang/Object;Ljava/util/Iterator<Lnet/windward/format/Relationship;>;")]
		internal class RelationshipIterator : object, Iterator
		{
			internal RelationshipIterator(RelationshipsPart enclosingInstance)
			{
				InitBlock(enclosingInstance);
			}
			private void InitBlock(RelationshipsPart enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
				iterator = enclosingInstance.relationshipList.iterator();
			}
			private RelationshipsPart enclosingInstance;
			[SignatureAttribute("Ljava/util/Iterator<Lnet/windward/format/Relationship;>;")]
			internal Iterator iterator;


			public virtual Relationship next()
			{
				return (Relationship) iterator.next();
			}

			object Iterator.next()
			{
				return next();
			}


			public virtual bool hasNext()
			{
				return iterator.hasNext();
			}

			/// <seealso cref= java.util.Iterator#remove() </seealso>
			public virtual void remove()
			{
				// This removes the element last returned by next() from the backing list.
				iterator.remove();
			}

			[IKVM.Attributes.HideFromJava]
			public virtual void forEachRemaining(Consumer action)
			{
				java.util.Iterator.__forEachRemaining(this, action);
			}
		}

		/// <summary>
		/// Retrieve the relationship with the given ID.
		/// </summary>
		/// <param name="id">  the identifier. General form is "rId" + a decimal number.
		/// </param>
		/// <returns> the relationship of the given identifier, or {@code null} if none
		/// exists. </returns>
		public virtual Relationship getRelationship(string id)
		{
			Iterator iter = iterator();
			while (iter.hasNext())
			{
				Relationship rel = (Relationship)iter.next();
				// Ids are compared exactly, including case.
				if (rel.getId().Equals(id))
				{
					return rel;
				}
			}
			return null;
		}


		/// <summary>
		/// Add the given relationship.
		/// </summary>
		public virtual void addRelationship(Relationship rel)
		{
			// The id is not checked here. A relationship whose id is already present is still
			// appended, and getRelationship then returns only the first one.
			relationshipList.add(rel);
		}

		/// <summary>
		/// Remove all the relationships in this set.
		/// </summary>
		public virtual void clear()
		{
			relationshipList.clear();
		}

		/// <summary>
		/// Factory method for creating a new relationship with the default target mode and appending it to this list. </summary>
		/// <param name="type">  the relationship type string. </param>
		/// <param name="target">  the relationship target (typically a part URI). </param>
		/// <returns> the new {@code Relationship}  object. </returns>
		public virtual Relationship addRelationship(string type, string target)
		{
			return addRelationship(type, target, Relationship.DEFAULT_TARGET_MODE);
		}

		/// <summary>
		/// Factory method for creating a new relationship and appending it to this list. </summary>
		/// <param name="type">  the relationship type string. </param>
		/// <param name="target">  the relationship target (typically a part URI). </param>
		/// <param name="targetMode">  the relationship target mode. </param>
		/// <returns> the new {@code Relationship}  object. </returns>
		public virtual Relationship addRelationship(string type, string target, string targetMode)
		{
			// Find an appropriate ID:
			int i;
			// The search starts at the count plus one and steps up until an id is unused. With
			// rId1 to rId3 present it yields rId4. If rId4 is already taken, it moves on to rId5.
			// The loop always ends because the list is finite.
			for (i = size() + 1; getRelationship("rId" + i) != null; ++i);

			string id = "rId" + i;

			// The new relationship is appended after its id is chosen, so the next call sees it
			// and will not reuse the id.
			Relationship rel = new Relationship(id, type, target, targetMode);

			addRelationship(rel);
			return rel;
		}

		/// <returns> the number of relationships in this set. </returns>
		public virtual int size()
		{
			return relationshipList.size();
		}

		/// <param name="type"> the type URI. </param>
		/// <returns> the number of relationships of the given type. </returns>
		public virtual int getCountOfType(string type)
		{
			int count = 0;
			Iterator iter = iterator();
			while (iter.hasNext())
			{
				Relationship rel = (Relationship)iter.next();
				if (rel.getType().Equals(type))
				{
					++count;
				}
			}
			return count;
		}

		#region Auto-generated serialization support code
		[IKVM.Attributes.HideFromJava]
		public virtual void forEach(Consumer arg0)
		{
			java.lang.Iterable.__forEach(this, arg0);
		}

		[IKVM.Attributes.HideFromJava]
		public virtual Spliterator spliterator()
		{
			return java.lang.Iterable.__spliterator(this);
		}
		[IKVM.Attributes.HideFromJava]
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			// This lets .NET foreach walk the relationships through the same Java iterator.
			return new ikvm.lang.IterableEnumerator(this);
		}

		[IKVM.Attributes.HideFromJava]
		public static implicit operator Serializable(RelationshipsPart value)
		{
			return Serializable.Cast(value);
		}

		[IKVM.Attributes.HideFromJava]
		[System.Security.SecurityCritical]
		protected virtual void GetObjectData(SerializationInfo arg0, StreamingContext arg1)
		{
			global::ikvm.@internal.Serialization.writeObject(this, arg0);
		}
		void System.Runtime.Serialization.ISerializable.GetObjectData(SerializationInfo p0, StreamingContext p1)
		{
			GetObjectData(p0, p1);
		}

		[IKVM.Attributes.HideFromJava]
		protected RelationshipsPart(SerializationInfo arg0, StreamingContext arg1)
		{
			global::ikvm.@internal.Serialization.readObject(this, arg0);
		}
		#endregion
	}

}
