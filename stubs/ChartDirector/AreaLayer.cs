// Stand-in (stubs/) for the ChartDirector chart renderer: AreaLayer, a layer drawn as filled areas down to the
// base line, only the members the engine calls.
namespace ChartDirector
{
	public class AreaLayer : Layer
	{
		internal AreaLayer(XYChart chart, int combineMethod) : base(chart)
		{
			this.combineMethod = combineMethod;
		}
	}
}
