/*
 * Holds the shared services for the data creation tool and loads reference data on demand. The
 * constructor builds the data manager, geography loader, mapping options and an empty airspace
 * manager. Waypoints, aerodromes, restricted airspace and the plate index are read later, each
 * only once, guarded by a flag or a null check. The Invalidate methods clear a flag so that the
 * matching Ensure method reads the files again. Waypoint and aerodrome files come only from a
 * filesystem data provider's folder and are matched by filename suffix. SetMainForm must be called
 * before EnqueueOperation.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Garvelix.Aviation;
using Garvelix.Aviation.Managers;
using Garvelix.Mapping.Managers;
using Garvelix.PelroZo;
using Garvelix.PelroZo.IO;
using Garvelix.PelroZo.Mapping;

namespace DataCreator
{
    internal class ApplicationEnvironment : IDataManagerHost
    {
        public ApplicationEnvironment(DataProviderBase dataProvider,
            LicensingService licensing,
            InternetConnectivity connectivity)
        {
            this.dataProvider = dataProvider;
            this.licensing = licensing;

            // The licence check runs once, here, so a licence that changes later is not picked up
            // by LicensedForDataCreation.
            licensedForDataCreation = licensing.DeviceLogin.FindValidLicense(Program.ProductGuid) != null;
            this.connectivity = connectivity;

            // The data manager reads its files from a "Data" folder under the application's base
            // directory, and reads charts and terrain from the shared charts path.
            dataManager = new DataManager(this, Path.Combine(AppContext.BaseDirectory, "Data"),
                /* Charts Terrain Path */ ChartsTerrainPath, String.Empty);
            selectiveGeographyLoader = new SelectiveGeographyLoader(dataManager);
            // These options are built once, and MappingOptions hands out this same instance, so
            // changes made through that property reach everyone holding it.
            mappingOptions = new MappingOptions();
            mappingOptions.Vfr.HidePlanningFeaturesAbove = 60000;
            mappingOptions.Vfr.ShowNightAirspace = true;
            mappingOptions.Vfr.ShowGliderLayers = true;
            mappingOptions.Vfr.ShowHelicopterRoutes = true;
            // This starts empty and is filled only by EnsureMapData.
            airspaceManager = new AirspaceManager(null);
        }

        public DataManager DataManager
        {
            get { return dataManager; }
        }

        public AirspaceManager AirspaceManager
        {
            get { return airspaceManager; }
        }

        public bool LicensedForDataCreation
        {
            get { return licensedForDataCreation; }
        }

        public InternetConnectivity Connectivity
        {
            get { return connectivity; }
        }

        public MapDataManager MapData
        {
            get { return dataManager.MapData; }
        }

        public SelectiveGeographyLoader SelectiveGeographyLoader
        {
            get { return selectiveGeographyLoader; }
        }

        public void SetMainForm(frmMain mainForm)
        {
            this.mainForm = mainForm;
        }

        public MappingOptions MappingOptions
        {
            get { return mappingOptions; }
        }

        public void InvalidateWaypoints()
        {
            waypointsLoaded = false;
            // The old manager is swapped for an empty one at once, so WaypointManager returns an
            // empty manager until EnsureWaypoints runs again. Before the first load it returns
            // null.
            waypointManager = new WaypointManager(new Garvelix.Mapping.Managers.MapDataManager());
        }

        public WaypointManager WaypointManager
        {
            get { return waypointManager; }
        }

        public void EnsureWaypoints()
        {
            if (!waypointsLoaded)
            {
                // A fresh manager on each load keeps packages from an earlier load from piling up
                // in the new one.
                waypointManager = new WaypointManager(new Garvelix.Mapping.Managers.MapDataManager());

                // With any other provider nothing is read, but the flag is still set, so the
                // manager stays empty.
                if (dataProvider is FilesystemDataProvider)
                {
                    FilesystemDataProvider fsProvider = dataProvider as FilesystemDataProvider;

                    // since the filename for reporting points is different (vrps.csv, irps.csv, radioaids.csv) to what the dataloader expects, do it manually
                    // we don't need to set the invalidation state as they're not invalidated

                    List<String> filenames = new List<string>();

                    foreach (String file in Directory.GetFiles(/* path */ fsProvider.Path, "*.vrps.csv"))
                        filenames.Add(file);
                    foreach (String file in Directory.GetFiles(/* path */ fsProvider.Path, "*.irps.csv"))
                        filenames.Add(file);
                    foreach (String file in Directory.GetFiles(/* path */ fsProvider.Path, "*.radioaids.csv"))
                        filenames.Add(file);

                    // The files go in suffix order: all VRP files, then IRP files, then radio
                    // aids. Both VRP and IRP packages go into the visual reporting point manager.
                    foreach (String file in filenames)
                    {
                        using (Stream stream = new FileStream(file, FileMode.Open, FileAccess.Read))
                        {
                            if (file.EndsWith(".vrps.csv", StringComparison.InvariantCultureIgnoreCase))
                                waypointManager.VisualReportingPointManager.AddPackage(Garvelix.Aviation.Loaders.VisualReportingPointLoader.LoadReportingPointsFromCsv(stream), /* include default data */ false);
                            else if (file.EndsWith(".irps.csv", StringComparison.InvariantCultureIgnoreCase))
                                waypointManager.VisualReportingPointManager.AddPackage(Garvelix.Aviation.Loaders.InstrumentReportingPointLoader.LoadInstrumentReportingPoints(stream), /* include default data */ false);
                            else if (file.EndsWith(".radioaids.csv", StringComparison.InvariantCultureIgnoreCase))
                                waypointManager.RadioAidManager.AddPackage(Garvelix.Aviation.Loaders.RadioAidLoader.LoadRadioAids(stream, /* magdec */ null), /* include default data */ false);
                        }
                    }
                }

                // The flag is set only after every file has loaded. If a read throws, the next
                // call starts again from a new, empty manager.
                waypointsLoaded = true;
            }
        }

        public void InvalidateFrequencies()
        {
            frequenciesLoaded = false;

            // Clear empties the list that Aerodromes returned earlier, so callers still holding it
            // see it empty. Before the first EnsureFrequencies the list is null.
            if (aerodromes != null)
                aerodromes.Clear();
        }

        public List<Aerodrome> Aerodromes
        {
            get { return aerodromes; }
        }

        public void EnsureFrequencies()
        {
            if (!frequenciesLoaded)
            {
                // Each load builds a new list, so a list taken before InvalidateFrequencies is not
                // refilled.
                aerodromes = new List<Aerodrome>();

                if (dataProvider is FilesystemDataProvider)
                {
                    FilesystemDataProvider fsProvider = dataProvider as FilesystemDataProvider;

                    // since the filename for airfields is different (*.aip.airfields.xml) to what the dataloader expects, do it manually
                    // we don't need to set the invalidation state as they're not invalidated

                    List<String> filenames = new List<string>();

                    foreach (String file in Directory.GetFiles(/* path */ fsProvider.Path, "*.airfields.xml"))
                        filenames.Add(file);

                    foreach (String file in filenames)
                    {
                        using (Stream stream = new FileStream(file, FileMode.Open, FileAccess.Read))
                        {
                            aerodromes.AddRange(Garvelix.Aviation.Loaders.AerodromeLoader.LoadAirfieldsFromXml(stream).Entities);
                        }
                    }

                    // Aerodromes are ordered by Name using the default culture-aware string
                    // comparison. This sort only happens when files were read from a filesystem
                    // provider.
                    aerodromes.Sort(delegate (Aerodrome s1, Aerodrome s2)
                    {
                        return s1.Name.CompareTo(s2.Name);
                    });
                }

                frequenciesLoaded = true;
            }
        }


        /// <summary>
        /// Static, so it can be used without an instance. The path depends on the application's
        /// company name.
        /// </summary>
        public static String SettingsPath
        {
            get
            {
                // Resolves to ApplicationData\<CompanyName>\PelroZo Plan, where the plate index
                // is read from.
                return Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                    Application.CompanyName), "PelroZo Plan");
            }
        }


        public AirfieldPlateContainer PlateContainer
        {
            get
            {
                // The index is read on first access only. If index.xml is missing at that moment,
                // an empty container is cached and the file is never checked again.
                if (plateContainer == null)
                {
                    plateContainer = new AirfieldPlateContainer();
                    String index = Path.Combine(SettingsPath, "Plates", "index.xml");
                    if (System.IO.File.Exists(index))
                    {
                        List<AirfieldPlateResults> results = null;
                        using (Stream stream = FileSystem.OpenReadStream(index))
                        {
                            results = AirfieldPlateContainer.Deserialize(stream);
                        }
                        // A null result from deserialising leaves the container empty but still
                        // cached.
                        if (results != null)
                            plateContainer.MergeResults(results);
                    }
                }
                return plateContainer;
            }
        }

        public String ChartsTerrainPath
        {
            get { return StorageServices.Instance.ChartsPath; }
        }

        public void EnsureMapData()
        {
            // Map data has no invalidate method, so after the first successful load later calls do
            // nothing.
            if (!mapDataLoaded)
            {
                Garvelix.Aviation.Loaders.ChartLoadingEnvironment environment = new();
                // Only the latest edition of each chart in the charts folder is opened.
                List<Garvelix.Aviation.Loaders.ChartFile> charts = new(Garvelix.Aviation.Loaders.ChartFile.GetOnlyLatestCharts(ChartsTerrainPath));
                foreach (Garvelix.Aviation.Loaders.ChartFile file in charts)
                {
                    using (FileStream stream = new FileStream(file.Filename, FileMode.Open, FileAccess.Read))
                    {
                        foreach (Garvelix.Aviation.Loaders.ChartFileEmbeddedFile embeddedFile in Garvelix.Aviation.Loaders.ChartFile.FromFile(file.Filename, stream).EmbeddedFiles)
                        {
                            if (embeddedFile.Filename.EndsWith(".binaryairspace", StringComparison.InvariantCultureIgnoreCase))
                            {
                                // Embedded files are read out of the open outer stream, so each
                                // sub-stream is disposed inside the outer using block.
                                using (Stream subStream = embeddedFile.Read(stream))
                                {
                                    Garvelix.Mapping.EntityPackage<AirspaceEntity> package = Garvelix.Aviation.Loaders.AirspaceLoader.LoadBinaryData(subStream);
                                    List<AirspaceEntity> restrictedAirspace = new();

                                    // Only restricted airspace is kept. For example, a package
                                    // holding one restricted and three other airspace entities
                                    // adds one entity.
                                    foreach(AirspaceEntity entity in package.Entities)
                                    {
                                        if (entity.Type == AirspaceType.Restricted)
                                            restrictedAirspace.Add(entity);
                                    }

                                    // Each embedded airspace file becomes its own package in the
                                    // manager.
                                    airspaceManager.AddPackage(new Garvelix.Mapping.EntityPackage<AirspaceEntity>(restrictedAirspace), false);
                                }
                            }
                        }
                    }
                }
                mapDataLoaded = true;
            }
        }

        public void EnqueueOperation(Action operation)
        {
            // BeginInvoke queues the action on the main form's UI thread and returns without
            // waiting. mainForm is null until SetMainForm has been called.
            mainForm.BeginInvoke(operation);
        }

        public bool RunOnUIThread(Action action)
        {
            // The action runs at once on the calling thread, with no marshalling, and true is
            // always returned.
            action();
            return true;
        }

        public bool CanLoadData(Garvelix.Aviation.Loaders.ChartFileEmbeddedFile file)
        {
            // Every embedded chart file offered through the host interface is declined.
            return false;
        }

        #region Private Member Variables

        private DataProviderBase dataProvider;
        private DataManager dataManager;
        private SelectiveGeographyLoader selectiveGeographyLoader;
        private LicensingService licensing;
        private bool licensedForDataCreation;
        /// <summary>
        /// This stays null until the first EnsureFrequencies call.
        /// </summary>
        private List<Aerodrome> aerodromes;
        private WaypointManager waypointManager;
        private MappingOptions mappingOptions;
        private AirfieldPlateContainer plateContainer;
        /// <summary>
        /// Each of these three flags guards its own Ensure method. Only waypoints and frequencies
        /// can be reset.
        /// </summary>
        private bool mapDataLoaded;
        private bool frequenciesLoaded;
        private bool waypointsLoaded;
        private InternetConnectivity connectivity;
        frmMain mainForm;
        AirspaceManager airspaceManager;

        #endregion
    }
}
