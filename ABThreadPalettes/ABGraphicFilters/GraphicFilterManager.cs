/*
 * Builds five filter collections when constructed: every .dll under the configured graphic-filters
 * directory and its subdirectories is loaded as an assembly, and one instance of each type derived
 * from GraphicFilter is created through its parameterless constructor. Each instance goes into a
 * collection chosen by its FilterType. The read-only properties then hand out those same
 * collections. The scan runs only in the constructor, so filters placed in the directory later are
 * not seen by an existing manager.
 */
using System;
using System.Reflection;
using System.IO;
using IxroVio.GraphicFilters;
using CyneRa;

namespace ABGraphicFilters
{
    /// <summary>
    /// Manager of collection of graphic filters. Loads list of graphic filters dynamically.
    /// </summary>
    public class GraphicFilterManager
    {
        /// <summary>
        /// Each collection is created before the scan starts, so a property returns an empty
        /// collection rather than null when no filters load.
        /// </summary>
        private GraphicFilterCollection fGraphicToolFilters;
        private GraphicFilterCollection fQualityAdjustmentFilters;
        private GraphicFilterCollection fSpecialEffectFilters;
        private GraphicFilterCollection fConvolutionFilters;
        private GraphicFilterCollection fOtherFilters;

        /// <summary>
        /// Initializes the manager and loads list of all avaible graphic filters found in given directory
        /// </summary>
        public GraphicFilterManager()
        {
            string sDirectoryPath = ConfigManager.Instance.GraphicFiltersPath;

            fGraphicToolFilters = new GraphicFilterCollection();
            fQualityAdjustmentFilters = new GraphicFilterCollection();
            fSpecialEffectFilters = new GraphicFilterCollection();
            fConvolutionFilters = new GraphicFilterCollection();
            fOtherFilters = new GraphicFilterCollection();

            // Only GetFullPath or GetFiles can throw into this catch, for example on a missing
            // directory, and that leaves all five collections empty.
            try
            {
                //Load all assemblies from the directory and its subdirectories
                string DirectoryPath = (Path.GetFullPath(sDirectoryPath));
                string[] DirectoryFilenames = Directory.GetFiles(DirectoryPath, "*.dll", SearchOption.AllDirectories);
                foreach (string sFileName in DirectoryFilenames)
                {
                    // A file that cannot be loaded as a .NET assembly, or whose GetTypes call
                    // throws, is skipped as a whole while the other files still load.
                    try
                    {
                        //Load assembly from file
                        Assembly openedAssembly = Assembly.LoadFile(sFileName);
                        //Gain instances of all available types derived from GraphicFilter
                        foreach (Type sourceType in openedAssembly.GetTypes())
                        {
                            // Per-type failures are swallowed. A derived type with no public
                            // parameterless constructor makes GetConstructor return null and the
                            // Invoke call throw, and an abstract type cannot be instantiated.
                            // Either way only that type is skipped.
                            try
                            {
                                if (sourceType.IsSubclassOf(typeof(GraphicFilter)))
                                {
                                    GraphicFilter filter = (GraphicFilter)sourceType.GetConstructor(new Type[0]).Invoke(new Object[0]);
                                    // A filter whose FilterType matches none of the five values is
                                    // created but kept in no collection.
                                    if (filter.FilterType == ABGraphicFilterType.GraphicToolFilter)
                                        fGraphicToolFilters.Add(filter);
                                    if (filter.FilterType == ABGraphicFilterType.QualityAdjustmentFilter)
                                        fQualityAdjustmentFilters.Add(filter);
                                    if (filter.FilterType == ABGraphicFilterType.SpecialEffectFilter)
                                        fSpecialEffectFilters.Add(filter);
                                    if (filter.FilterType == ABGraphicFilterType.ConvolutionFilter)
                                        fConvolutionFilters.Add(filter);
                                    if (filter.FilterType == ABGraphicFilterType.OtherFilter)
                                        fOtherFilters.Add(filter);
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                    catch
                    {
                        
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns the manager's own collection, so changes a caller makes to it are seen by every
        /// other user of this manager.
        /// </summary>
        public GraphicFilterCollection GraphicToolFilters
        {
            get { return fGraphicToolFilters; }
        }

        public GraphicFilterCollection QualityAdjustmentFilters
        {
            get { return fQualityAdjustmentFilters; }
        }

        public GraphicFilterCollection SpecialEffectFilters
        {
            get { return fSpecialEffectFilters; }
        }

        public GraphicFilterCollection ConvolutionFilters
        {
            get { return fConvolutionFilters; }
        }

        public GraphicFilterCollection OtherFilters
        {
            get { return fOtherFilters; }
        }
    }
}
