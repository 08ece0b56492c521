/*
 * Saves a position in a story as an index plus a StoryState and a State, each built as a new
 * object from its source. setAll and assign overwrite a saved position, and revert writes the
 * saved sections and field data back into a live StoryState.
 */
using System;

namespace net.obteren.xmlreport.layout
{

	using ElementSection = net.obteren.document.element.ElementSection;
	using FieldData = net.obteren.document.element.field.ElementField.FieldData;

	// A class for saving the current position in copy
	internal class Location : java.lang.Object
	{
		private int index;
		private StoryState storyState;
		private State state;

		public virtual int getIndex()
		{
			return index;
		}

		public virtual State getState()
		{
			return state;
		}

		public virtual void revert(StoryState storyState)
		{
			storyState.sectOn = getSectOn();
			storyState.sectPageOn = getSectPageOn();
			// The live state gets a new FieldData built from the saved one, not the saved object
			// itself; index and State are not restored here.
			storyState.fieldData = new FieldData(this.storyState.fieldData);
		}

		public virtual void setState(State state)
		{
			this.state = new State(state);
		}

		internal virtual void setAll(int index, StoryState storyState)
		{
			this.index = index;
			this.storyState = new StoryState(storyState);
			// The State is built from the passed-in stateOn, not from the stored copy.
			state = new State(storyState.stateOn);
		}

		internal Location(StoryState storyState)
		{
			index = 0;
			this.storyState = new StoryState(storyState);
			state = new State(storyState.stateOn);
		}

		public virtual void setIndex(int index)
		{
			this.index = index;
		}

		internal virtual void assign(Location l)
		{
			index = l.index;
			storyState = new StoryState(l.storyState);
			state = new State(l.state);
		}

		public virtual ElementSection getSectOn()
		{
			return storyState.sectOn;
		}

		public virtual ElementSection getSectPageOn()
		{
			return storyState.sectPageOn;
		}
	}
}
