/*
 * Holds the chart property vocabulary and ten families of preset chart layouts, plus a lookup that
 * returns one preset for a chart tag. Each preset is an array of pairs: a section name such as
 * "layout-chart" or "layout-axis0-options", and a semicolon-terminated list of key:value settings
 * for that section. The static constructor fills every family array and then gathers them into a
 * per-family table indexed by layout number. getStockLayout asks the tag which family it belongs
 * to, picks that table and returns the entry at the requested index, or a fallback when the family
 * or index is unknown. All state is static and set once, and callers receive the shared arrays
 * themselves rather than copies.
 */
namespace net.obteren.chart
{
    using net.obteren.env;
    using net.obteren.tags;
    
    
    /// <summary>
    /// Every member is static, so instances carry no state; the constants name the keys and values
    /// that appear inside the layout strings, and the tables hold the presets.
    /// </summary>
    public class ChartLayoutProps : java.lang.Object
    {
        
        /// <summary>
        /// Property key strings; like the other KEY_ constants they are plain lowercase-with-hyphen
        /// names, matched as the text before a colon in a setting list.
        /// </summary>
        public const string KEY_GAP_WIDTH = "gap-width";
        
        public const string KEY_SERIES_OVERLAP = "series-overlap";
        
        /// <summary>
        /// The KEY_FORMAT_ keys form one group of formatting settings; none of them occurs in the
        /// preset strings of this class, so a preset never sets fonts, colours, line widths or
        /// number formats.
        /// </summary>
        public const string KEY_FORMAT_ALIGN = "align";
        
        public const string KEY_FORMAT_BOLD = "bold";
        
        public const string KEY_FORMAT_FONT = "font";
        
        public const string KEY_FORMAT_FONT_COLOR = "font-color";
        
        public const string KEY_FORMAT_FONT_SIZE = "font-size";
        
        /// <summary>
        /// Start and end colour keys pair with the gradient key below, whose accepted values are
        /// the VALUE_GRADIENT_ constants.
        /// </summary>
        public const string KEY_FORMAT_GRAPH_COLOR_START = "graph-color-start";
        
        public const string KEY_FORMAT_GRAPH_COLOR_END = "graph-color-end";
        
        /// <summary>
        /// Takes one of the VALUE_GRADIENT_ strings; "solid" is one of the five choices alongside
        /// the gradient directions.
        /// </summary>
        public const string KEY_FORMAT_GRAPH_GRADIENT = "graph-gradient";
        
        public const string KEY_FORMAT_ITALIC = "italic";
        
        public const string KEY_FORMAT_LINE_COLOR = "line-color";
        
        public const string KEY_FORMAT_LINE_WIDTH = "line-width";
        
        public const string KEY_FORMAT_NUMBER_FORMAT = "number-format";
        
        /// <summary>
        /// These section-level keys are the ones the presets actually use: "title", "legend",
        /// "plot-area", "chart-wall" and "chart-floor" in chart sections, "axis", "grid" and
        /// "title" in axis sections, and "label" and "text" in data label sections.
        /// </summary>
        public const string KEY_AXIS = "axis";
        
        public const string KEY_FORMAT = "format";
        
        public const string KEY_GRID = "grid";
        
        public const string KEY_LABEL = "label";
        
        public const string KEY_LEGEND = "legend";
        
        public const string KEY_PLOT_AREA = "plot-area";
        
        /// <summary>
        /// The key strings here are "chart-floor" and "chart-wall", not "plot-floor" and
        /// "plot-wall"; presets must spell them as the string values, since that is what appears in
        /// defaultLayout.
        /// </summary>
        public const string KEY_PLOT_FLOOR = "chart-floor";
        
        public const string KEY_PLOT_WALL = "chart-wall";
        
        public const string KEY_REVERSE = "reverse";
        
        public const string KEY_TITLE = "title";
        
        /// <summary>
        /// Value of "text" is a template built from the FORMAT_VAR_ tokens, for example "{C} - {%}"
        /// in the pie and doughnut presets.
        /// </summary>
        public const string KEY_TEXT = "text";
        
        /// <summary>
        /// Accepted values for the "graph-gradient" key; no preset here sets a gradient.
        /// </summary>
        public const string VALUE_GRADIENT_SOLID = "solid";
        
        public const string VALUE_GRADIENT_HORIZONTAL = "horizontal";
        
        public const string VALUE_GRADIENT_VERTICAL = "vertical";
        
        public const string VALUE_GRADIENT_CENTERED_HORIZONTAL = "centered-horizontal";
        
        public const string VALUE_GRADIENT_CENTERED_VERTICAL = "centered-vertical";
        
        /// <summary>
        /// Despite the names, these hold '~' and '^', not the ';' and ':' that separate settings
        /// and keys inside the preset strings of this class.
        /// </summary>
        public const char SEMI_CHAR = '~';
        
        public const char COLON_CHAR = '^';
        
        /// <summary>
        /// Axis keys in camelCase, unlike the hyphenated keys above; none of them occurs in the
        /// preset strings, so presets never set axis ranges, intervals, units or log scaling.
        /// </summary>
        public const string KEY_AXIS_TICK_INT = "tickInt";
        
        public const string KEY_AXIS_LABEL_INT = "labelInt";
        
        public const string KEY_AXIS_MIN = "min";
        
        public const string KEY_AXIS_MAX = "max";
        
        public const string KEY_AXIS_MAJOR = "major";
        
        public const string KEY_AXIS_MINOR = "minor";
        
        public const string KEY_AXIS_MAJOR_UNITS = "majorUnits";
        
        public const string KEY_AXIS_MINOR_UNITS = "minorUnits";
        
        public const string KEY_AXIS_LOG = "log";
        
        public const string KEY_AXIS_DISPLAY = "display";
        
        public const string KEY_AXIS_SHOW_UNITS = "showUnits";
        
        /// <summary>
        /// Values for the "axis" key; the presets use "none" and "default" only, so "right-to-left"
        /// is never chosen by a preset.
        /// </summary>
        public const string AXIS_HORZ_NONE = "none";
        
        public const string AXIS_HORZ_DEFAULT = "default";
        
        public const string AXIS_HORZ_RIGHT_TO_LEFT = "right-to-left";
        
        /// <summary>
        /// Vertical and horizontal axis value sets share the same "none" and "default" strings, so
        /// a setting reads the same for either axis.
        /// </summary>
        public const string AXIS_VERT_NONE = "none";
        
        public const string AXIS_VERT_DEFAULT = "default";
        
        /// <summary>
        /// Values for an axis section's "title" key; presets use "none", "default" and
        /// "horizontal", and one area preset uses "below".
        /// </summary>
        public const string AXIS_TITLE_HORZ_NONE = "none";
        
        public const string AXIS_TITLE_HORZ_DEFAULT = "default";
        
        public const string AXIS_TITLE_VERT_NONE = "none";
        
        public const string AXIS_TITLE_VERT_DEFAULT = "default";
        
        public const string AXIS_TITLE_VERT_VERTICAL = "vertical";
        
        public const string AXIS_TITLE_VERT_HORIZONTAL = "horizontal";
        
        /// <summary>
        /// Values for the "grid" key; all four occur in the presets, with "major" as the most
        /// common choice for the axis1 section.
        /// </summary>
        public const string GRID_NONE = "none";
        
        public const string GRID_MAJOR = "major";
        
        public const string GRID_MINOR = "minor";
        
        public const string GRID_BOTH = "both";
        
        /// <summary>
        /// Values for the "label" key of a data label section; presets use "none", "centered",
        /// "inside-end", "outside-end" and "right".
        /// </summary>
        public const string LABEL_NONE = "none";
        
        public const string LABEL_CENTERED = "centered";
        
        public const string LABEL_INSIDE_END = "inside-end";
        
        public const string LABEL_OUTSIDE_END = "outside-end";
        
        public const string LABEL_INSIDE_BASE = "inside-base";
        
        public const string LABEL_BEST_FIT = "best-fit";
        
        public const string LABEL_LEFT = "left";
        
        public const string LABEL_RIGHT = "right";
        
        public const string LABEL_ABOVE = "above";
        
        public const string LABEL_BELOW = "below";
        
        /// <summary>
        /// Values for the chart section's "legend" key; the presets use "right", "top", "bottom"
        /// and "none".
        /// </summary>
        public const string LEGEND_NONE = "none";
        
        public const string LEGEND_LEFT = "left";
        
        public const string LEGEND_RIGHT = "right";
        
        public const string LEGEND_TOP = "top";
        
        public const string LEGEND_TOP_RIGHT = "top-right";
        
        public const string LEGEND_BOTTOM = "bottom";
        
        /// <summary>
        /// Unit names for date axes, kept beside the "majorUnits" and "minorUnits" keys; no preset
        /// string refers to them.
        /// </summary>
        public const string DATE_MAJOR_UNITS_DAYS = "days";
        
        public const string DATE_MAJOR_UNITS_MONTHS = "months";
        
        public const string DATE_MAJOR_UNITS_YEARS = "years";
        
        public const string DATE_MAJOR_UNITS_HOURS = "hours";
        
        public const string DATE_MAJOR_UNITS_MINUTES = "minutes";
        
        public const string DATE_MAJOR_UNITS_SECONDS = "seconds";
        
        /// <summary>
        /// Two spellings of boolean values, "true"/"false" and "on"/"off"; none of the preset
        /// strings sets a boolean.
        /// </summary>
        public const string VALUE_TRUE = "true";
        
        public const string VALUE_FALSE = "false";
        
        public const string VALUE_ON = "on";
        
        public const string VALUE_OFF = "off";
        
        /// <summary>
        /// Visibility values; defaultLayout sets "plot-area", "chart-wall" and "chart-floor" to
        /// "show", and no family preset sets these three keys.
        /// </summary>
        public const string PLOT_HIDE = "hide";
        
        public const string PLOT_SHOW = "show";
        
        /// <summary>
        /// Substitution tokens for the "text" template; a preset of "text:{C} - {V};" pairs the
        /// category token with the value token around a literal " - ".
        /// </summary>
        public const string FORMAT_VAR_SERIES = "{S}";
        
        public const string FORMAT_VAR_CATEGORY = "{C}";
        
        public const string FORMAT_VAR_VALUE = "{V}";
        
        public const string FORMAT_VAR_PERCENT = "{%}";
        
        /// <summary>
        /// Fallback preset returned when the tag matches no family; it is the only preset that also
        /// sets "plot-area", "chart-wall" and "chart-floor" to "show", and its four sections mirror
        /// the usual order chart, axis0, axis1, data label.
        /// </summary>
        static string[][] defaultLayout = new string[][] {
                new string[] {
                        "layout-chart",
                        "title:above;legend:right;plot-area:show;chart-wall:show;chart-floor:show;"},
                new string[] {
                        "layout-axis0-options",
                        "title:none;axis:default;grid:none;"},
                new string[] {
                        "layout-axis1-options",
                        "title:none;axis:default;grid:major;"},
                new string[] {
                        "graph0-data-label-option",
                        "label:none;"}};
        
        /// <summary>
        /// Per-preset arrays for the area family, filled in the static constructor; number N here
        /// is the entry at index N of areaLayouts.
        /// </summary>
        static string[][] areaLayouts0;
        
        static string[][] areaLayouts1;
        
        static string[][] areaLayouts2;
        
        static string[][] areaLayouts3;
        
        static string[][] areaLayouts4;
        
        static string[][] areaLayouts5;
        
        static string[][] areaLayouts6;
        
        static string[][] areaLayouts7;
        
        static string[][] areaLayouts8;
        
        /// <summary>
        /// Area lookup table of nine entries, indexes 0 to 8, built from the fields above once they
        /// are assigned.
        /// </summary>
        static string[][][] areaLayouts;
        
        /// <summary>
        /// Bar family presets, indexes 0 to 10, assigned in the static constructor.
        /// </summary>
        static string[][] barLayouts0;
        
        static string[][] barLayouts1;
        
        static string[][] barLayouts2;
        
        static string[][] barLayouts3;
        
        static string[][] barLayouts4;
        
        static string[][] barLayouts5;
        
        static string[][] barLayouts6;
        
        static string[][] barLayouts7;
        
        static string[][] barLayouts8;
        
        static string[][] barLayouts9;
        
        static string[][] barLayouts10;
        
        /// <summary>
        /// Bar lookup table of eleven entries; an index of 11 or more is out of range for it.
        /// </summary>
        static string[][][] barLayouts;
        
        /// <summary>
        /// Bubble family presets, indexes 0 to 11; only entry 0 is empty.
        /// </summary>
        static string[][] bubbleLayouts0;
        
        static string[][] bubbleLayouts1;
        
        static string[][] bubbleLayouts2;
        
        static string[][] bubbleLayouts3;
        
        static string[][] bubbleLayouts4;
        
        static string[][] bubbleLayouts5;
        
        static string[][] bubbleLayouts6;
        
        static string[][] bubbleLayouts7;
        
        static string[][] bubbleLayouts8;
        
        static string[][] bubbleLayouts9;
        
        static string[][] bubbleLayouts10;
        
        static string[][] bubbleLayouts11;
        
        /// <summary>
        /// Bubble lookup table of twelve entries.
        /// </summary>
        static string[][][] bubbleLayouts;
        
        /// <summary>
        /// Column family presets, indexes 0 to 11; most of them repeat the bar presets at the same
        /// index.
        /// </summary>
        static string[][] columnLayouts0;
        
        static string[][] columnLayouts1;
        
        static string[][] columnLayouts2;
        
        static string[][] columnLayouts3;
        
        static string[][] columnLayouts4;
        
        static string[][] columnLayouts5;
        
        static string[][] columnLayouts6;
        
        static string[][] columnLayouts7;
        
        static string[][] columnLayouts8;
        
        static string[][] columnLayouts9;
        
        static string[][] columnLayouts10;
        
        static string[][] columnLayouts11;
        
        /// <summary>
        /// Column lookup table of twelve entries.
        /// </summary>
        static string[][][] columnLayouts;
        
        /// <summary>
        /// Doughnut family presets, indexes 0 to 7; each non-empty one has only a chart section and
        /// a data label section, with no axis sections.
        /// </summary>
        static string[][] doughnutLayouts0;
        
        static string[][] doughnutLayouts1;
        
        static string[][] doughnutLayouts2;
        
        static string[][] doughnutLayouts3;
        
        static string[][] doughnutLayouts4;
        
        static string[][] doughnutLayouts5;
        
        static string[][] doughnutLayouts6;
        
        static string[][] doughnutLayouts7;
        
        /// <summary>
        /// Doughnut lookup table of eight entries.
        /// </summary>
        static string[][][] doughnutLayouts;
        
        /// <summary>
        /// Line family presets, indexes 0 to 12.
        /// </summary>
        static string[][] lineLayouts0;
        
        static string[][] lineLayouts1;
        
        static string[][] lineLayouts2;
        
        static string[][] lineLayouts3;
        
        static string[][] lineLayouts4;
        
        static string[][] lineLayouts5;
        
        static string[][] lineLayouts6;
        
        static string[][] lineLayouts7;
        
        static string[][] lineLayouts8;
        
        static string[][] lineLayouts9;
        
        static string[][] lineLayouts10;
        
        static string[][] lineLayouts11;
        
        static string[][] lineLayouts12;
        
        /// <summary>
        /// Line lookup table of thirteen entries, the largest together with scatter.
        /// </summary>
        static string[][][] lineLayouts;
        
        /// <summary>
        /// Pie family presets, indexes 0 to 7, with the same content as the doughnut presets at
        /// each index.
        /// </summary>
        static string[][] pieLayouts0;
        
        static string[][] pieLayouts1;
        
        static string[][] pieLayouts2;
        
        static string[][] pieLayouts3;
        
        static string[][] pieLayouts4;
        
        static string[][] pieLayouts5;
        
        static string[][] pieLayouts6;
        
        static string[][] pieLayouts7;
        
        /// <summary>
        /// Pie lookup table of eight entries.
        /// </summary>
        static string[][][] pieLayouts;
        
        /// <summary>
        /// Radar family presets, indexes 0 to 4; the non-empty ones set only the chart section.
        /// </summary>
        static string[][] radarLayouts0;
        
        static string[][] radarLayouts1;
        
        static string[][] radarLayouts2;
        
        static string[][] radarLayouts3;
        
        static string[][] radarLayouts4;
        
        /// <summary>
        /// Radar lookup table of five entries, the smallest family.
        /// </summary>
        static string[][][] radarLayouts;
        
        /// <summary>
        /// Scatter family presets, indexes 0 to 12; selected for tags that answer true to isXY.
        /// </summary>
        static string[][] scatterLayouts0;
        
        static string[][] scatterLayouts1;
        
        static string[][] scatterLayouts2;
        
        static string[][] scatterLayouts3;
        
        static string[][] scatterLayouts4;
        
        static string[][] scatterLayouts5;
        
        static string[][] scatterLayouts6;
        
        static string[][] scatterLayouts7;
        
        static string[][] scatterLayouts8;
        
        static string[][] scatterLayouts9;
        
        static string[][] scatterLayouts10;
        
        static string[][] scatterLayouts11;
        
        static string[][] scatterLayouts12;
        
        /// <summary>
        /// Scatter lookup table of thirteen entries.
        /// </summary>
        static string[][][] scatterLayouts;
        
        /// <summary>
        /// Stock family presets, indexes 0 to 7; none has a data label section, and every axis
        /// section sets "axis:none".
        /// </summary>
        static string[][] stockLayouts0;
        
        static string[][] stockLayouts1;
        
        static string[][] stockLayouts2;
        
        static string[][] stockLayouts3;
        
        static string[][] stockLayouts4;
        
        static string[][] stockLayouts5;
        
        static string[][] stockLayouts6;
        
        static string[][] stockLayouts7;
        
        /// <summary>
        /// Stock lookup table of eight entries.
        /// </summary>
        static string[][][] stockLayouts;
        
        /// <summary>
        /// Does nothing beyond the base call; the class works through its static members, so
        /// creating an instance adds no state.
        /// </summary>
        public ChartLayoutProps() : 
                base()
        {
        }
        
        /// <summary>
        /// Returns the preset for the tag's family and the given layout number, for every family
        /// and not only stock charts. Example: a tag whose isBar(0) is true with layout 2 yields
        /// barLayouts2, a top legend with the axis1 section hidden and labels at outside-end. The
        /// result is the shared static array, so a caller that writes into it changes what every
        /// later call returns.
        /// </summary>
        public static string[][] getStockLayout(ChartTag tag, int layout)
        {
            // Set by exactly one branch of the chain below; the branch that matches nothing
            // returns before this variable is read.
            string[][][] layouts;
            // Each test passes 0 to the tag, and the first test that returns true decides the
            // family, so if more than one would return true the earlier one in this order wins:
            // area, bar, bubble, column, doughnut, line, pie, radar, XY, stock.
            if (tag.isArea(0))
            {
                layouts = areaLayouts;
            }
            else
            {
                if (tag.isBar(0))
                {
                    layouts = barLayouts;
                }
                else
                {
                    if (tag.isBubble(0))
                    {
                        layouts = bubbleLayouts;
                    }
                    else
                    {
                        if (tag.isColumn(0))
                        {
                            layouts = columnLayouts;
                        }
                        else
                        {
                            if (tag.isDoughnut(0))
                            {
                                layouts = doughnutLayouts;
                            }
                            else
                            {
                                if (tag.isLine(0))
                                {
                                    layouts = lineLayouts;
                                }
                                else
                                {
                                    if (tag.isPie(0))
                                    {
                                        layouts = pieLayouts;
                                    }
                                    else
                                    {
                                        if (tag.isRadar(0))
                                        {
                                            layouts = radarLayouts;
                                        }
                                        else
                                        {
                                            // The XY test selects the scatter table, so scatter
                                            // presets serve tags that report isXY(0).
                                            if (tag.isXY(0))
                                            {
                                                layouts = scatterLayouts;
                                            }
                                            else
                                            {
                                                if (tag.isStock(0))
                                                {
                                                    layouts = stockLayouts;
                                                }
                                                else
                                                {
                                                    // Reached only when all ten family tests are false;
                                                    // TRAP.trap is called and then defaultLayout is
                                                    // returned without looking at the layout number.
                                                    TRAP.trap();
                                                    // The fallback ignores the requested index, so any
                                                    // layout value, including negative ones, gives the
                                                    // same four-section preset here.
                                                    return defaultLayout;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Bounds check against the chosen table; with bar's eleven entries, layout 11 gives 11
            // <= 11 and is rejected, while layout 10 passes and returns barLayouts10.
            if (((layout < 0) 
                        || (layouts.Length <= layout)))
            {
                // TRAP.trap is called before falling back, so an out-of-range index takes this
                // path rather than raising an index exception.
                TRAP.trap();
                // Entry 0 of every family table is a zero-length array, so an out-of-range index
                // yields an empty preset with no sections, not defaultLayout.
                return layouts[0];
            }
            // Valid indexes return the stored array; some valid indexes, such as 5 for area, bar,
            // column and line, also hold zero-length arrays, and callers see the same empty result
            // as for an out-of-range index.
            return layouts[layout];
        }
        
        /// <summary>
        /// Runs once before the first use of any static member, after the field initializer for
        /// defaultLayout, so getStockLayout always sees filled tables. Within each family the
        /// numbered arrays are assigned first and the table last, because the table copies the
        /// references held in those fields at the moment it is built; building it earlier would
        /// store nulls.
        /// </summary>
        static ChartLayoutProps()
        {
            // Index 0 of every family is a zero-length array; the out-of-range path in
            // getStockLayout returns it.
            areaLayouts0 = new string[0][];
            // Area preset 1: title above, legend right, and a horizontal title on the axis1
            // section with major gridlines.
            areaLayouts1 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:above;legend:right;"},
                    new string[] {
                            "layout-axis0-options",
                            "title:none;axis:default;grid:none;"},
                    new string[] {
                            "layout-axis1-options",
                            "title:horizontal;axis:default;grid:major;"},
                    new string[] {
                            "graph0-data-label-option",
                            "label:none;"}};
            // Area preset 2 differs from preset 1 by a top legend and no axis1 title.
            areaLayouts2 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:above;legend:top;"},
                    new string[] {
                            "layout-axis0-options",
                            "title:none;axis:default;grid:none;"},
                    new string[] {
                            "layout-axis1-options",
                            "title:none;axis:default;grid:major;"},
                    new string[] {
                            "graph0-data-label-option",
                            "label:none;"}};
            // Area preset 3 is preset 2 with the legend at the bottom.
            areaLayouts3 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:above;legend:bottom;"},
                    new string[] {
                            "layout-axis0-options",
                            "title:none;axis:default;grid:none;"},
                    new string[] {
                            "layout-axis1-options",
                            "title:none;axis:default;grid:major;"},
                    new string[] {
                            "graph0-data-label-option",
                            "label:none;"}};
            // Area preset 4 drops the chart title, keeps a bottom legend and is the only area
            // preset with centered data labels.
            areaLayouts4 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:none;legend:bottom;"},
                    new string[] {
                            "layout-axis0-options",
                            "title:none;axis:default;grid:none;"},
                    new string[] {
                            "layout-axis1-options",
                            "title:none;axis:default;grid:major;"},
                    new string[] {
                            "graph0-data-label-option",
                            "label:centered;"}};
            // Index 5 holds a zero-length array in area, bar, column and line alike.
            areaLayouts5 = new string[0][];
            // Area preset 6 titles both axes, axis0 with "below" and axis1 with "horizontal", and
            // puts both major and minor grid on axis1.
            areaLayouts6 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:above;legend:right;"},
                    new string[] {
                            "layout-axis0-options",
                            "title:below;axis:default;grid:none;"},
                    new string[] {
                            "layout-axis1-options",
                            "title:horizontal;axis:default;grid:both;"},
                    new string[] {
                            "graph0-data-label-option",
                            "label:none;"}};
            // Area preset 7 moves the major grid to axis0 and removes it from axis1, the reverse
            // of the other area presets.
            areaLayouts7 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:above;legend:right;"},
                    new string[] {
                            "layout-axis0-options",
                            "title:none;axis:default;grid:major;"},
                    new string[] {
                            "layout-axis1-options",
                            "title:none;axis:default;grid:none;"},
                    new string[] {
                            "graph0-data-label-option",
                            "label:none;"}};
            // Area preset 8 is preset 2's axis settings with no chart title and a right legend.
            areaLayouts8 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:none;legend:right;"},
                    new string[] {
                            "layout-axis0-options",
                            "title:none;axis:default;grid:none;"},
                    new string[] {
                            "layout-axis1-options",
                            "title:none;axis:default;grid:major;"},
                    new string[] {
                            "graph0-data-label-option",
                            "label:none;"}};
            // Order in this initializer fixes the index of each preset; inserting an entry shifts
            // the number every later preset answers to.
            areaLayouts = new string[][][] {
                    areaLayouts0,
                    areaLayouts1,
                    areaLayouts2,
                    areaLayouts3,
                    areaLayouts4,
                    areaLayouts5,
                    areaLayouts6,
                    areaLayouts7,
                    areaLayouts8};
            // Bar presets start here; entry 0 is empty like every family's entry 0.
            barLayouts0 = new string[0][];
            // Bar preset 1: title above, legend right, axis1 with major gridlines and no data
            // labels; barLayouts9 holds the same settings.
            barLayouts1 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:above;legend:right;"},
                    new string[] {
                            "layout-axis0-options",
                            "title:none;axis:default;grid:none;"},
                    new string[] {
                            "layout-axis1-options",
                            "title:none;axis:default;grid:major;"},
                    new string[] {
                            "graph0-data-label-option",
                            "label:none;"}};
            // Bar preset 2 hides the axis1 section entirely ("axis:none", no grid) and shows
            // values at outside-end instead.
            barLayouts2 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:above;legend:top;"},
                    new string[] {
                            "layout-axis0-options",
                            "title:none;axis:default;grid:none;"},
                    new string[] {
                            "layout-axis1-options",
                            "title:none;axis:none;grid:none;"},
                    new string[] {
                            "graph0-data-label-option",
                            "label:outside-end;"}};
            // Bar preset 3 matches preset 1 except for a bottom legend.
            barLayouts3 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:above;legend:bottom;"},
                    new string[] {
                            "layout-axis0-options",
                            "title:none;axis:default;grid:none;"},
                    new string[] {
                            "layout-axis1-options",
                            "title:none;axis:default;grid:major;"},
                    new string[] {
                            "graph0-data-label-option",
                            "label:none;"}};
            // Bar preset 4 removes the chart title and all gridlines and labels bars at
            // outside-end.
            barLayouts4 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:none;legend:bottom;"},
                    new string[] {
                            "layout-axis0-options",
                            "title:none;axis:default;grid:none;"},
                    new string[] {
                            "layout-axis1-options",
                            "title:none;axis:default;grid:none;"},
                    new string[] {
                            "graph0-data-label-option",
                            "label:outside-end;"}};
            barLayouts5 = new string[0][];
            // Bar preset 6 has no legend and gives only axis1 a default title.
            barLayouts6 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:above;legend:none;"},
                    new string[] {
                            "layout-axis0-options",
                            "title:none;axis:default;grid:none;"},
                    new string[] {
                            "layout-axis1-options",
                            "title:default;axis:default;grid:major;"},
                    new string[] {
                            "graph0-data-label-option",
                            "label:none;"}};
            // Bar preset 7 titles both axes and draws both major and minor grid on axis1, with no
            // chart title.
            barLayouts7 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:none;legend:right;"},
                    new string[] {
                            "layout-axis0-options",
                            "title:default;axis:default;grid:none;"},
                    new string[] {
                            "layout-axis1-options",
                            "title:default;axis:default;grid:both;"},
                    new string[] {
                            "graph0-data-label-option",
                            "label:none;"}};
            // Bar preset 8 titles the chart and both axes but draws no gridlines and no legend.
            barLayouts8 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:above;legend:none;"},
                    new string[] {
                            "layout-axis0-options",
                            "title:default;axis:default;grid:none;"},
                    new string[] {
                            "layout-axis1-options",
                            "title:default;axis:default;grid:none;"},
                    new string[] {
                            "graph0-data-label-option",
                            "label:none;"}};
            // Bar preset 9 has the same content as preset 1, so index 1 and index 9 return
            // different arrays with equal settings.
            barLayouts9 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:above;legend:right;"},
                    new string[] {
                            "layout-axis0-options",
                            "title:none;axis:default;grid:none;"},
                    new string[] {
                            "layout-axis1-options",
                            "title:none;axis:default;grid:major;"},
                    new string[] {
                            "graph0-data-label-option",
                            "label:none;"}};
            // Bar preset 10 is preset 1 without the chart title; column preset 11 has the same
            // settings.
            barLayouts10 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:none;legend:right;"},
                    new string[] {
                            "layout-axis0-options",
                            "title:none;axis:default;grid:none;"},
                    new string[] {
                            "layout-axis1-options",
                            "title:none;axis:default;grid:major;"},
                    new string[] {
                            "graph0-data-label-option",
                            "label:none;"}};
            // Eleven entries, so the valid bar indexes are 0 through 10.
            barLayouts = new string[][][] {
                    barLayouts0,
                    barLayouts1,
                    barLayouts2,
                    barLayouts3,
                    barLayouts4,
                    barLayouts5,
                    barLayouts6,
                    barLayouts7,
                    barLayouts8,
                    barLayouts9,
                    barLayouts10};
            // Bubble presets follow; unlike area, bar, column and line, index 5 here is a full
            // preset.
            bubbleLayouts0 = new string[0][];
            // Bubble preset 1 gives both axes default titles, with a major grid on axis1.
            bubbleLayouts1 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:above;legend:right;"},
                    new string[] {
                            "layout-axis0-options",
                            "title:default;axis:default;grid:none;"},
                    new string[] {
                            "layout-axis1-options",
                            "title:default;axis:default;grid:major;"},
                    new string[] {
                            "graph0-data-label-option",
                            "label:none;"}};
            // Bubble preset 2 hides both axes and their grids and labels points on the right.
            bubbleLayouts2 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:above;legend:top;"},
                    new string[] {
                            "layout-axis0-options",
                            "title:none;axis:none;grid:none;"},
                    new string[] {
                            "layout-axis1-options",
                            "title:none;axis:none;grid:none;"},
                    new string[] {
                            "graph0-data-label-option",
                            "label:right;"}};
            // Bubble preset 3 has both major and minor grids on both axes and no chart title;
            // scatter preset 3 holds the same settings.
            bubbleLayouts3 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:none;legend:right;"},
                    new string[] {
                            "layout-axis0-options",
                            "title:default;axis:default;grid:both;"},
                    new string[] {
                            "layout-axis1-options",
                            "title:default;axis:default;grid:both;"},
                    new string[] {
                            "graph0-data-label-option",
                            "label:none;"}};
            // Bubble preset 4 is a bare layout: no titles, bottom legend, no gridlines and no
            // labels.
            bubbleLayouts4 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:none;legend:bottom;"},
                    new string[] {
                            "layout-axis0-options",
                            "title:none;axis:default;grid:none;"},
                    new string[] {
                            "layout-axis1-options",
                            "title:none;axis:default;grid:none;"},
                    new string[] {
                            "graph0-data-label-option",
                            "label:none;"}};
            // Bubble presets 5 and 6 hold identical settings: preset 1 with data labels on the
            // right.
            bubbleLayouts5 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:above;legend:right;"},
                    new string[] {
                            "layout-axis0-options",
                            "title:default;axis:default;grid:none;"},
                    new string[] {
                            "layout-axis1-options",
                            "title:default;axis:default;grid:major;"},
                    new string[] {
                            "graph0-data-label-option",
                            "label:right;"}};
            bubbleLayouts6 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:above;legend:right;"},
                    new string[] {
                            "layout-axis0-options",
                            "title:default;axis:default;grid:none;"},
                    new string[] {
                            "layout-axis1-options",
                            "title:default;axis:default;grid:major;"},
                    new string[] {
                            "graph0-data-label-option",
                            "label:right;"}};
            // Bubble preset 7 puts a major grid on both axes and labels points on the right,
            // without axis titles.
            bubbleLayouts7 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:above;legend:right;"},
                    new string[] {
                            "layout-axis0-options",
                            "title:none;axis:default;grid:major;"},
                    new string[] {
                            "layout-axis1-options",
                            "title:none;axis:default;grid:major;"},
                    new string[] {
                            "graph0-data-label-option",
                            "label:right;"}};
            // Bubble preset 8 is preset 7 with a bottom legend and no data labels.
            bubbleLayouts8 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:above;legend:bottom;"},
                    new string[] {
                            "layout-axis0-options",
                            "title:none;axis:default;grid:major;"},
                    new string[] {
                            "layout-axis1-options",
                            "title:none;axis:default;grid:major;"},
                    new string[] {
                            "graph0-data-label-option",
                            "label:none;"}};
            // Bubble preset 9 titles both axes and draws both grid levels on axis1 only.
            bubbleLayouts9 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:above;legend:right;"},
                    new string[] {
                            "layout-axis0-options",
                            "title:default;axis:default;grid:none;"},
                    new string[] {
                            "layout-axis1-options",
                            "title:default;axis:default;grid:both;"},
                    new string[] {
                            "graph0-data-label-option",
                            "label:none;"}};
            // Bubble preset 10 is preset 3's axis settings, both grids on both axes, with no chart
            // title.
            bubbleLayouts10 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:none;legend:right;"},
                    new string[] {
                            "layout-axis0-options",
                            "title:default;axis:default;grid:both;"},
                    new string[] {
                            "layout-axis1-options",
                            "title:default;axis:default;grid:both;"},
                    new string[] {
                            "graph0-data-label-option",
                            "label:none;"}};
            // Bubble preset 11 removes all gridlines but keeps the chart title and right legend.
            bubbleLayouts11 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:above;legend:right;"},
                    new string[] {
                            "layout-axis0-options",
                            "title:none;axis:default;grid:none;"},
                    new string[] {
                            "layout-axis1-options",
                            "title:none;axis:default;grid:none;"},
                    new string[] {
                            "graph0-data-label-option",
                            "label:none;"}};
            // Twelve entries, so bubble accepts indexes 0 through 11.
            bubbleLayouts = new string[][][] {
                    bubbleLayouts0,
                    bubbleLayouts1,
                    bubbleLayouts2,
                    bubbleLayouts3,
                    bubbleLayouts4,
                    bubbleLayouts5,
                    bubbleLayouts6,
                    bubbleLayouts7,
                    bubbleLayouts8,
                    bubbleLayouts9,
                    bubbleLayouts10,
                    bubbleLayouts11};
            // Column presets 1 to 8 have the same settings as the bar presets at those indexes.
            columnLayouts0 = new string[0][];
            // Column preset 1: title above, legend right, major grid on axis1, no labels.
            columnLayouts1 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:above;legend:right;"},
                    new string[] {
                            "layout-axis0-options",
                            "title:none;axis:default;grid:none;"},
                    new string[] {
                            "layout-axis1-options",
                            "title:none;axis:default;grid:major;"},
                    new string[] {
                            "graph0-data-label-option",
                            "label:none;"}};
            // Column preset 2 hides axis1 and labels at outside-end, matching bar preset 2.
            columnLayouts2 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:above;legend:top;"},
                    new string[] {
                            "layout-axis0-options",
                            "title:none;axis:default;grid:none;"},
                    new string[] {
                            "layout-axis1-options",
                            "title:none;axis:none;grid:none;"},
                    new string[] {
                            "graph0-data-label-option",
                            "label:outside-end;"}};
            // Column preset 3 is preset 1 with a bottom legend.
            columnLayouts3 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:above;legend:bottom;"},
                    new string[] {
                            "layout-axis0-options",
                            "title:none;axis:default;grid:none;"},
                    new string[] {
                            "layout-axis1-options",
                            "title:none;axis:default;grid:major;"},
                    new string[] {
                            "graph0-data-label-option",
                            "label:none;"}};
            // Column preset 4 has no title, no gridlines and outside-end labels.
            columnLayouts4 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:none;legend:bottom;"},
                    new string[] {
                            "layout-axis0-options",
                            "title:none;axis:default;grid:none;"},
                    new string[] {
                            "layout-axis1-options",
                            "title:none;axis:default;grid:none;"},
                    new string[] {
                            "graph0-data-label-option",
                            "label:outside-end;"}};
            columnLayouts5 = new string[0][];
            // Column preset 6 has no legend and a default title on axis1 only.
            columnLayouts6 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:above;legend:none;"},
                    new string[] {
                            "layout-axis0-options",
                            "title:none;axis:default;grid:none;"},
                    new string[] {
                            "layout-axis1-options",
                            "title:default;axis:default;grid:major;"},
                    new string[] {
                            "graph0-data-label-option",
                            "label:none;"}};
            // Column preset 7 titles both axes, draws both grid levels on axis1 and omits the
            // chart title.
            columnLayouts7 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:none;legend:right;"},
                    new string[] {
                            "layout-axis0-options",
                            "title:default;axis:default;grid:none;"},
                    new string[] {
                            "layout-axis1-options",
                            "title:default;axis:default;grid:both;"},
                    new string[] {
                            "graph0-data-label-option",
                            "label:none;"}};
            // Column preset 8 titles the chart and both axes with no gridlines.
            columnLayouts8 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:above;legend:none;"},
                    new string[] {
                            "layout-axis0-options",
                            "title:default;axis:default;grid:none;"},
                    new string[] {
                            "layout-axis1-options",
                            "title:default;axis:default;grid:none;"},
                    new string[] {
                            "graph0-data-label-option",
                            "label:none;"}};
            // Column preset 9 differs from bar preset 9 by giving both axes default titles.
            columnLayouts9 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:above;legend:right;"},
                    new string[] {
                            "layout-axis0-options",
                            "title:default;axis:default;grid:none;"},
                    new string[] {
                            "layout-axis1-options",
                            "title:default;axis:default;grid:major;"},
                    new string[] {
                            "graph0-data-label-option",
                            "label:none;"}};
            // Column preset 10 is the one column preset with labels at inside-end.
            columnLayouts10 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:above;legend:right;"},
                    new string[] {
                            "layout-axis0-options",
                            "title:none;axis:default;grid:none;"},
                    new string[] {
                            "layout-axis1-options",
                            "title:none;axis:default;grid:major;"},
                    new string[] {
                            "graph0-data-label-option",
                            "label:inside-end;"}};
            // Column preset 11 repeats bar preset 10: no chart title, right legend, major grid on
            // axis1.
            columnLayouts11 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:none;legend:right;"},
                    new string[] {
                            "layout-axis0-options",
                            "title:none;axis:default;grid:none;"},
                    new string[] {
                            "layout-axis1-options",
                            "title:none;axis:default;grid:major;"},
                    new string[] {
                            "graph0-data-label-option",
                            "label:none;"}};
            // Twelve entries, so column accepts indexes 0 through 11.
            columnLayouts = new string[][][] {
                    columnLayouts0,
                    columnLayouts1,
                    columnLayouts2,
                    columnLayouts3,
                    columnLayouts4,
                    columnLayouts5,
                    columnLayouts6,
                    columnLayouts7,
                    columnLayouts8,
                    columnLayouts9,
                    columnLayouts10,
                    columnLayouts11};
            // Doughnut presets carry only two sections, chart and data label, so a caller reading
            // axis sections finds none here.
            doughnutLayouts0 = new string[0][];
            // Doughnut preset 1 hides the legend and writes each label as category, " - ", percent
            // through the text template.
            doughnutLayouts1 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:above;legend:none;"},
                    new string[] {
                            "graph0-data-label-option",
                            "label:centered;text:{C} - {%};"}};
            // Doughnut preset 2 shows the legend on top and labels with the percent token alone.
            doughnutLayouts2 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:above;legend:top;"},
                    new string[] {
                            "graph0-data-label-option",
                            "label:centered;text:{%};"}};
            // Doughnut preset 3 sets no title and no data labels; its text template is absent
            // because labels are off.
            doughnutLayouts3 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:none;legend:below;"},
                    new string[] {
                            "graph0-data-label-option",
                            "label:none;"}};
            // Doughnut preset 4 shows no title or legend and labels with category and value.
            doughnutLayouts4 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:none;legend:none;"},
                    new string[] {
                            "graph0-data-label-option",
                            "label:centered;text:{C} - {V};"}};
            // Doughnut preset 5 labels with the value token alone.
            doughnutLayouts5 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:above;legend:none;"},
                    new string[] {
                            "graph0-data-label-option",
                            "label:centered;text:{V};"}};
            // Doughnut preset 6 keeps the right legend and labels with percent.
            doughnutLayouts6 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:above;legend:right;"},
                    new string[] {
                            "graph0-data-label-option",
                            "label:centered;text:{%};"}};
            // Doughnut preset 7 has no title and no labels, only a right legend.
            doughnutLayouts7 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:none;legend:right;"},
                    new string[] {
                            "graph0-data-label-option",
                            "label:none;"}};
            // Eight entries, so doughnut accepts indexes 0 through 7.
            doughnutLayouts = new string[][][] {
                    doughnutLayouts0,
                    doughnutLayouts1,
                    doughnutLayouts2,
                    doughnutLayouts3,
                    doughnutLayouts4,
                    doughnutLayouts5,
                    doughnutLayouts6,
                    doughnutLayouts7};
            // Line presets follow the same index pattern as area, bar and column, with entries 0
            // and 5 empty.
            lineLayouts0 = new string[0][];
            // Line preset 1 gives axis1 a default title and major gridlines.
            lineLayouts1 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:above;legend:right;"},
                    new string[] {
                            "layout-axis0-options",
                            "title:none;axis:default;grid:none;"},
                    new string[] {
                            "layout-axis1-options",
                            "title:default;axis:default;grid:major;"},
                    new string[] {
                            "graph0-data-label-option",
                            "label:none;"}};
            // Line preset 2 hides axis1 and labels points on the right.
            lineLayouts2 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:above;legend:top;"},
                    new string[] {
                            "layout-axis0-options",
                            "title:none;axis:default;grid:none;"},
                    new string[] {
                            "layout-axis1-options",
                            "title:none;axis:none;grid:none;"},
                    new string[] {
                            "graph0-data-label-option",
                            "label:right;"}};
            // Line preset 3 keeps the major grid on axis1 and moves the legend to the bottom.
            lineLayouts3 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:above;legend:bottom;"},
                    new string[] {
                            "layout-axis0-options",
                            "title:none;axis:default;grid:none;"},
                    new string[] {
                            "layout-axis1-options",
                            "title:none;axis:default;grid:major;"},
                    new string[] {
                            "graph0-data-label-option",
                            "label:none;"}};
            // Line preset 4 has no title, bottom legend and no gridlines.
            lineLayouts4 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:none;legend:bottom;"},
                    new string[] {
                            "layout-axis0-options",
                            "title:none;axis:default;grid:none;"},
                    new string[] {
                            "layout-axis1-options",
                            "title:none;axis:default;grid:none;"},
                    new string[] {
                            "graph0-data-label-option",
                            "label:none;"}};
            lineLayouts5 = new string[0][];
            // Line preset 6 drops the legend and keeps a default axis1 title.
            lineLayouts6 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:above;legend:none;"},
                    new string[] {
                            "layout-axis0-options",
                            "title:none;axis:default;grid:none;"},
                    new string[] {
                            "layout-axis1-options",
                            "title:default;axis:default;grid:major;"},
                    new string[] {
                            "graph0-data-label-option",
                            "label:none;"}};
            // Line preset 7 titles both axes and omits the chart title.
            lineLayouts7 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:none;legend:right;"},
                    new string[] {
                            "layout-axis0-options",
                            "title:default;axis:default;grid:none;"},
                    new string[] {
                            "layout-axis1-options",
                            "title:default;axis:default;grid:major;"},
                    new string[] {
                            "graph0-data-label-option",
                            "label:none;"}};
            // Line preset 8 hides axis1 and centers the data labels.
            lineLayouts8 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:above;legend:bottom;"},
                    new string[] {
                            "layout-axis0-options",
                            "title:none;axis:default;grid:none;"},
                    new string[] {
                            "layout-axis1-options",
                            "title:none;axis:none;grid:none;"},
                    new string[] {
                            "graph0-data-label-option",
                            "label:centered;"}};
            // Line preset 9 titles both axes and labels points on the right; preset 10 is the same
            // without labels.
            lineLayouts9 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:above;legend:right;"},
                    new string[] {
                            "layout-axis0-options",
                            "title:default;axis:default;grid:none;"},
                    new string[] {
                            "layout-axis1-options",
                            "title:default;axis:default;grid:major;"},
                    new string[] {
                            "graph0-data-label-option",
                            "label:right;"}};
            lineLayouts10 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:above;legend:right;"},
                    new string[] {
                            "layout-axis0-options",
                            "title:default;axis:default;grid:none;"},
                    new string[] {
                            "layout-axis1-options",
                            "title:default;axis:default;grid:major;"},
                    new string[] {
                            "graph0-data-label-option",
                            "label:none;"}};
            // Line preset 11 removes the title, the legend and axis1, leaving only axis0.
            lineLayouts11 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:none;legend:none;"},
                    new string[] {
                            "layout-axis0-options",
                            "title:none;axis:default;grid:none;"},
                    new string[] {
                            "layout-axis1-options",
                            "title:none;axis:none;grid:none;"},
                    new string[] {
                            "graph0-data-label-option",
                            "label:none;"}};
            // Line preset 12 is preset 3's axis settings with no chart title and a right legend.
            lineLayouts12 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:none;legend:right;"},
                    new string[] {
                            "layout-axis0-options",
                            "title:none;axis:default;grid:none;"},
                    new string[] {
                            "layout-axis1-options",
                            "title:none;axis:default;grid:major;"},
                    new string[] {
                            "graph0-data-label-option",
                            "label:none;"}};
            // Thirteen entries, so line accepts indexes 0 through 12.
            lineLayouts = new string[][][] {
                    lineLayouts0,
                    lineLayouts1,
                    lineLayouts2,
                    lineLayouts3,
                    lineLayouts4,
                    lineLayouts5,
                    lineLayouts6,
                    lineLayouts7,
                    lineLayouts8,
                    lineLayouts9,
                    lineLayouts10,
                    lineLayouts11,
                    lineLayouts12};
            // Pie presets repeat the doughnut presets index for index, with chart and data label
            // sections only.
            pieLayouts0 = new string[0][];
            // Pie preset 1 hides the legend and labels slices with the category and percent
            // tokens.
            pieLayouts1 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:above;legend:none;"},
                    new string[] {
                            "graph0-data-label-option",
                            "label:centered;text:{C} - {%};"}};
            // Pie preset 2 puts the legend on top and labels with percent only.
            pieLayouts2 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:above;legend:top;"},
                    new string[] {
                            "graph0-data-label-option",
                            "label:centered;text:{%};"}};
            // Pie preset 3 sets no title and no data labels.
            pieLayouts3 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:none;legend:below;"},
                    new string[] {
                            "graph0-data-label-option",
                            "label:none;"}};
            // Pie preset 4 shows no title or legend and labels with category and value.
            pieLayouts4 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:none;legend:none;"},
                    new string[] {
                            "graph0-data-label-option",
                            "label:centered;text:{C} - {V};"}};
            // Pie preset 5 labels slices with the value token only.
            pieLayouts5 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:above;legend:none;"},
                    new string[] {
                            "graph0-data-label-option",
                            "label:centered;text:{V};"}};
            // Pie preset 6 keeps a right legend with percent labels.
            pieLayouts6 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:above;legend:right;"},
                    new string[] {
                            "graph0-data-label-option",
                            "label:centered;text:{%};"}};
            // Pie preset 7 has no title and no labels.
            pieLayouts7 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:none;legend:right;"},
                    new string[] {
                            "graph0-data-label-option",
                            "label:none;"}};
            // Eight entries, so pie accepts indexes 0 through 7.
            pieLayouts = new string[][][] {
                    pieLayouts0,
                    pieLayouts1,
                    pieLayouts2,
                    pieLayouts3,
                    pieLayouts4,
                    pieLayouts5,
                    pieLayouts6,
                    pieLayouts7};
            // Radar presets set only the chart section; entries 0 and 3 are empty arrays.
            radarLayouts0 = new string[0][];
            // Radar preset 1 has a title above and a right legend.
            radarLayouts1 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:above;legend:right;"}};
            // Radar preset 2 moves the legend to the top.
            radarLayouts2 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:above;legend:top;"}};
            // Entry 3 is a zero-length array, returned for a valid index just as index 0 is.
            radarLayouts3 = new string[0][];
            // Radar preset 4 drops the title and keeps the right legend.
            radarLayouts4 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:none;legend:right;"}};
            // Five entries, so radar accepts indexes 0 through 4.
            radarLayouts = new string[][][] {
                    radarLayouts0,
                    radarLayouts1,
                    radarLayouts2,
                    radarLayouts3,
                    radarLayouts4};
            // Scatter presets, chosen for XY tags; their early entries match the bubble presets,
            // but index 7 is empty here.
            scatterLayouts0 = new string[0][];
            // Scatter preset 1 gives both axes default titles and a major grid on axis1.
            scatterLayouts1 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:above;legend:right;"},
                    new string[] {
                            "layout-axis0-options",
                            "title:default;axis:default;grid:none;"},
                    new string[] {
                            "layout-axis1-options",
                            "title:default;axis:default;grid:major;"},
                    new string[] {
                            "graph0-data-label-option",
                            "label:none;"}};
            // Scatter preset 2 hides axis1 and labels points on the right.
            scatterLayouts2 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:above;legend:top;"},
                    new string[] {
                            "layout-axis0-options",
                            "title:none;axis:default;grid:none;"},
                    new string[] {
                            "layout-axis1-options",
                            "title:none;axis:none;grid:none;"},
                    new string[] {
                            "graph0-data-label-option",
                            "label:right;"}};
            // Scatter preset 3 draws both grid levels on both axes and has no chart title.
            scatterLayouts3 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:none;legend:right;"},
                    new string[] {
                            "layout-axis0-options",
                            "title:default;axis:default;grid:both;"},
                    new string[] {
                            "layout-axis1-options",
                            "title:default;axis:default;grid:both;"},
                    new string[] {
                            "graph0-data-label-option",
                            "label:none;"}};
            // Scatter preset 4 has no titles, a bottom legend and no gridlines.
            scatterLayouts4 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:none;legend:bottom;"},
                    new string[] {
                            "layout-axis0-options",
                            "title:none;axis:default;grid:none;"},
                    new string[] {
                            "layout-axis1-options",
                            "title:none;axis:default;grid:none;"},
                    new string[] {
                            "graph0-data-label-option",
                            "label:none;"}};
            // Scatter presets 5 and 6 hold identical settings: preset 1 with labels on the right.
            scatterLayouts5 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:above;legend:right;"},
                    new string[] {
                            "layout-axis0-options",
                            "title:default;axis:default;grid:none;"},
                    new string[] {
                            "layout-axis1-options",
                            "title:default;axis:default;grid:major;"},
                    new string[] {
                            "graph0-data-label-option",
                            "label:right;"}};
            scatterLayouts6 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:above;legend:right;"},
                    new string[] {
                            "layout-axis0-options",
                            "title:default;axis:default;grid:none;"},
                    new string[] {
                            "layout-axis1-options",
                            "title:default;axis:default;grid:major;"},
                    new string[] {
                            "graph0-data-label-option",
                            "label:right;"}};
            // Unlike bubble, scatter index 7 is a zero-length array.
            scatterLayouts7 = new string[0][];
            // Scatter preset 8 draws a major grid on both axes with right-side labels.
            scatterLayouts8 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:above;legend:right;"},
                    new string[] {
                            "layout-axis0-options",
                            "title:none;axis:default;grid:major;"},
                    new string[] {
                            "layout-axis1-options",
                            "title:none;axis:default;grid:major;"},
                    new string[] {
                            "graph0-data-label-option",
                            "label:right;"}};
            // Scatter preset 9 is preset 8 with a bottom legend and no labels.
            scatterLayouts9 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:above;legend:bottom;"},
                    new string[] {
                            "layout-axis0-options",
                            "title:none;axis:default;grid:major;"},
                    new string[] {
                            "layout-axis1-options",
                            "title:none;axis:default;grid:major;"},
                    new string[] {
                            "graph0-data-label-option",
                            "label:none;"}};
            // Scatter preset 10 titles both axes and puts both grid levels on axis1.
            scatterLayouts10 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:above;legend:right;"},
                    new string[] {
                            "layout-axis0-options",
                            "title:default;axis:default;grid:none;"},
                    new string[] {
                            "layout-axis1-options",
                            "title:default;axis:default;grid:both;"},
                    new string[] {
                            "graph0-data-label-option",
                            "label:none;"}};
            // Scatter preset 11 is preset 3 again: both grids on both axes and no chart title.
            scatterLayouts11 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:none;legend:right;"},
                    new string[] {
                            "layout-axis0-options",
                            "title:default;axis:default;grid:both;"},
                    new string[] {
                            "layout-axis1-options",
                            "title:default;axis:default;grid:both;"},
                    new string[] {
                            "graph0-data-label-option",
                            "label:none;"}};
            // Scatter preset 12 has no titles, a right legend and no gridlines.
            scatterLayouts12 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:none;legend:right;"},
                    new string[] {
                            "layout-axis0-options",
                            "title:none;axis:default;grid:none;"},
                    new string[] {
                            "layout-axis1-options",
                            "title:none;axis:default;grid:none;"},
                    new string[] {
                            "graph0-data-label-option",
                            "label:none;"}};
            // Thirteen entries, so scatter accepts indexes 0 through 12.
            scatterLayouts = new string[][][] {
                    scatterLayouts0,
                    scatterLayouts1,
                    scatterLayouts2,
                    scatterLayouts3,
                    scatterLayouts4,
                    scatterLayouts5,
                    scatterLayouts6,
                    scatterLayouts7,
                    scatterLayouts8,
                    scatterLayouts9,
                    scatterLayouts10,
                    scatterLayouts11,
                    scatterLayouts12};
            // Stock presets set "axis:none" on both axes in every entry and carry no data label
            // section; entries 0 and 4 are empty.
            stockLayouts0 = new string[0][];
            // Stock preset 1 keeps only a chart title; no legend, gridlines or axis titles.
            stockLayouts1 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:above;legend:none;"},
                    new string[] {
                            "layout-axis0-options",
                            "title:none;axis:none;grid:none;"},
                    new string[] {
                            "layout-axis1-options",
                            "title:none;axis:none;grid:none;"}};
            // Stock preset 2 removes the chart title as well, leaving every option off.
            stockLayouts2 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:none;legend:none;"},
                    new string[] {
                            "layout-axis0-options",
                            "title:none;axis:none;grid:none;"},
                    new string[] {
                            "layout-axis1-options",
                            "title:none;axis:none;grid:none;"}};
            // Stock preset 3 adds a major grid on axis0.
            stockLayouts3 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:above;legend:none;"},
                    new string[] {
                            "layout-axis0-options",
                            "title:none;axis:none;grid:major;"},
                    new string[] {
                            "layout-axis1-options",
                            "title:none;axis:none;grid:none;"}};
            stockLayouts4 = new string[0][];
            // Stock preset 5 sets the chart title to "bottom" and gives both axes default titles.
            stockLayouts5 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:bottom;legend:none;"},
                    new string[] {
                            "layout-axis0-options",
                            "title:default;axis:none;grid:none;"},
                    new string[] {
                            "layout-axis1-options",
                            "title:default;axis:none;grid:none;"}};
            // Stock preset 6 titles the chart above, titles both axes and draws a major grid on
            // axis0.
            stockLayouts6 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:above;legend:none;"},
                    new string[] {
                            "layout-axis0-options",
                            "title:default;axis:none;grid:major;"},
                    new string[] {
                            "layout-axis1-options",
                            "title:default;axis:none;grid:none;"}};
            // Stock preset 7 is the only stock preset with a legend, placed on the right, with a
            // major grid on axis0.
            stockLayouts7 = new string[][] {
                    new string[] {
                            "layout-chart",
                            "title:none;legend:right;"},
                    new string[] {
                            "layout-axis0-options",
                            "title:none;axis:none;grid:major;"},
                    new string[] {
                            "layout-axis1-options",
                            "title:none;axis:none;grid:none;"}};
            // Eight entries, so stock accepts indexes 0 through 7; this is the last table
            // assigned, after which every family can be looked up.
            stockLayouts = new string[][][] {
                    stockLayouts0,
                    stockLayouts1,
                    stockLayouts2,
                    stockLayouts3,
                    stockLayouts4,
                    stockLayouts5,
                    stockLayouts6,
                    stockLayouts7};
        }
    }
}
