using System;
using System.Collections.Generic;
using System.IO;
using Garvelix.Aviation.Loaders;
using Garvelix.Mapping;
using Garvelix.Mapping.Managers;

namespace Garvelix.Aviation.Managers
{
	/// <summary>Holds the aviation data and services the entities look up.</summary>
	public partial class DataManager
	{
		readonly IDataManagerHost host;
		readonly MapDataManager mapData = new MapDataManager();

		public DataManager()
			: this(null, string.Empty, string.Empty, string.Empty)
		{
		}

		/// <param name="host">The program the data is loaded for.</param>
		/// <param name="dataPath">The folder of the data that ships with the program.</param>
		/// <param name="chartsTerrainPath">The folder of the chart files and the terrain geography.</param>
		/// <param name="additionalChartsPath">A second folder of chart files; empty for none.</param>
		public DataManager(IDataManagerHost host, string dataPath, string chartsTerrainPath, string additionalChartsPath)
		{
			this.host = host;
			this.DataPath = dataPath;
			this.ChartsTerrainPath = chartsTerrainPath;
			this.AdditionalChartsPath = additionalChartsPath;
		}

		public MagneticDeclination MagneticDeclination { get; } = new MagneticDeclination();

		public IDataManagerHost Host => this.host;

		public string DataPath { get; private set; }

		public string ChartsTerrainPath { get; private set; }

		public string AdditionalChartsPath { get; private set; }

		/// <summary>The entities drawn on the map.</summary>
		public MapDataManager MapData => this.mapData;

		/// <summary>
		/// Reads the latest edition of each chart in the charts folders and adds the embedded files
		/// the host accepts (binary airspace and binary waypoints) to the map data, in one package
		/// on the user-interface thread. Other embedded files are skipped.
		/// </summary>
		public void PerformInitialChartLoad()
		{
			var environment = new ChartLoadingEnvironment();
			var entities = new List<Entity>();

			foreach (string folder in new string[] { this.ChartsTerrainPath, this.AdditionalChartsPath })
			{
				if (string.IsNullOrEmpty(folder))
					continue;

				foreach (ChartFile chart in ChartFile.GetOnlyLatestCharts(folder))
				{
					using (var stream = new FileStream(chart.Filename, FileMode.Open, FileAccess.Read))
					{
						foreach (ChartFileEmbeddedFile embeddedFile in ChartFile.FromFile(chart.Filename, stream).EmbeddedFiles)
						{
							if (!this.host.CanLoadData(embeddedFile))
								continue;

							if (embeddedFile.Filename.EndsWith(".binaryairspace", StringComparison.InvariantCultureIgnoreCase))
							{
								using (Stream subStream = embeddedFile.Read(stream))
									entities.AddRange(AirspaceLoader.LoadBinaryData(subStream).Entities);
							}
							else if (embeddedFile.Filename.EndsWith(".waypoints.bin", StringComparison.InvariantCultureIgnoreCase))
							{
								using (Stream subStream = embeddedFile.Read(stream))
									entities.AddRange(VisualReportingPointLoader.LoadVrpsFromBinary(subStream, environment).Entities);
							}
						}
					}
				}
			}

			if (entities.Count != 0)
				this.host.RunOnUIThread(() => this.mapData.AddEntitiesWithEvent(entities));
		}
	}
}
