/*
 * Builds a fresh database file and an NHibernate session factory for Site and Rig for each test.
 * It then drives the database upgrader with two or three resource scripts and one upgrade action.
 * The tests check the stored version, the tables left behind, rollback on failure and a save and
 * read round trip through the conventions. Each helper opens its own session, and Dispose closes
 * the factory before deleting the file.
 */
using FluentNHibernate.Cfg;
using FluentNHibernate.Cfg.Db;
using FluentNHibernate.Mapping;
using NHibernate;
using ValleVex.AcMath;
using ValleVex.Database.Conventions;
using ValleVex.Database.Upgrading;
using ValleVex.Logging;
using ValleVex.Utils;

namespace ValleVex.Database.Tests
{
    // Each test works on a new database file, made by the engine, through NHibernate on the SQL Server Compact stand-in.
    public class DatabaseTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so the new Guid gives each test its own file.
        /// </summary>
        private readonly string _path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".sdf");
        private readonly ISessionFactory _sessionFactory;

        public DatabaseTests()
        {
            new SqlCe4Engine(_path).CreateDatabase();
            _sessionFactory = Fluently.Configure()
                .Database(MsSqlCeConfiguration.MsSqlCe40.ConnectionString("Data Source=" + _path))
                .Mappings(m => m.FluentMappings.Add<SiteMap>().Add<RigMap>()
                                .Conventions.AddFromAssemblyOf<EnumConvention>())
                .BuildSessionFactory();
        }

        public void Dispose()
        {
            // The factory is disposed first, and only then is its file deleted.
            _sessionFactory.Dispose();
            File.Delete(_path);
        }

        [Fact]
        public void UpgradesAFreshDatabaseToTheNewestVersionOnce()
        {
            Upgrade(new TestScripts(false));
            // The second run finds version 2 already in place. The single RigLog row shows that
            // the version-2 action ran once, not twice.
            Upgrade(new TestScripts(false));

            Assert.Equal(Maybe<int>.Just(2), Version());
            Assert.Equal(1L, Scalar("SELECT COUNT(*) FROM RigLog"));
        }

        [Fact]
        public void UpgradesToTheGivenVersionAndLaterOnFromIt()
        {
            // The wrapper stops at version 1, so RigLog, which version 2 brings, is still missing.
            // The full provider then goes on from 1 to 2.
            Upgrade(new ToSpecificVersionUpgradeScriptProvider(1, new TestScripts(false)));
            Assert.Equal(Maybe<int>.Just(1), Version());
            Assert.DoesNotContain("RigLog", Tables());

            Upgrade(new TestScripts(false));
            Assert.Equal(Maybe<int>.Just(2), Version());
        }

        [Fact]
        public void AFailingScriptRollsTheWholeUpgradeBackAndNamesItsSql()
        {
            // Script 3 fails after scripts 1 and 2 have run, yet no version and no table remain,
            // so all three are undone together.
            var e = Assert.Throws<DatabaseUpdateException>(() => Upgrade(new TestScripts(true)));

            Assert.Contains("DROP TABLE NoSuchTable", e.Message);
            Assert.Equal(Maybe<int>.Nothing, Version());
            Assert.Empty(Tables());
        }

        [Fact]
        public void SavesAndReadsBackAnEntityThroughTheConventions()
        {
            Upgrade(new TestScripts(false));
            // The 9.5 puts a fraction into the matrix, so the check below also covers non-integer
            // values.
            var orientation = new AcMatrix(new double[,] { { 1, 2, 3 }, { 4, 5, 6 }, { 7, 8, 9.5 } });
            var rig = new Rig { Site = new Site { Name = "North" }, HomeSite = new Site { Name = "South" }, Kind = RigKind.Bolter, State = RigState.Idle, Orientation = orientation };
            using (var session = _sessionFactory.OpenSession())
            using (var transaction = session.BeginTransaction())
            {
                session.Save(rig.Site);
                session.Save(rig.HomeSite);
                // The sites are saved before the rig so that both of its references point to saved
                // rows.
                session.Save(rig);
                transaction.Commit();
            }

            // A new session makes Get read from the database and not from the first session's
            // cache.
            using (var session = _sessionFactory.OpenSession())
            {
                var read = session.Get<Rig>(rig.Id);
                Assert.Equal(("North", "South"), (read.Site.Name, read.HomeSite.Name));
                // Assert.Same requires the stored kind to resolve back to the static Bolter
                // instance.
                Assert.Same(RigKind.Bolter, read.Kind);
                Assert.Equal(RigState.Idle, read.State);
                for (int i = 0; i < 9; i++)
                    Assert.Equal(orientation[i / 3, i % 3], read.Orientation[i / 3, i % 3]);
            }
        }

        private void Upgrade(IUpgradeScriptProvider scripts)
        {
            // Each call builds a new upgrader, so any version it finds must come from the
            // database.
            new DatabaseUpgraderFactory().Create(scripts, new TestActions(), _sessionFactory, new SqlCeDatabaseVersioner(), new NullLogger()).Upgrade();
        }

        private Maybe<int> Version()
        {
            using (var session = _sessionFactory.OpenSession())
            using (session.BeginTransaction())
            {
                return new SqlCeDatabaseVersioner().GetVersion(session);
            }
        }

        private object Scalar(string sql)
        {
            using (var session = _sessionFactory.OpenSession())
            {
                return session.CreateSQLQuery(sql).UniqueResult();
            }
        }

        private IList<string> Tables()
        {
            using (var session = _sessionFactory.OpenSession())
            {
                return session.CreateSQLQuery("SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES").List<string>();
            }
        }

        private class TestScripts : UpgradeScriptProviderBase
        {
            private readonly bool _withFailingScript;

            public TestScripts(bool withFailingScript)
                : base(new UpgradeScriptFactory(new SqlScriptLoader(new SqlScriptPreProcessor(), new ResourceFinderService())))
            {
                _withFailingScript = withFailingScript;
            }

            protected override UpgradeScriptList UpgradeScripts
            {
                get
                {
                    // Maps each version to the resource file of its script.
                    var scripts = new UpgradeScriptList { { 1, "V1_CreateSiteAndRig.sql" }, { 2, "V2_CreateRigLog.sql" } };
                    if (_withFailingScript)
                        scripts.Add(3, "V3_Failing.sql");
                    return scripts;
                }
            }
        }

        private class TestActions : UpgradeActionProviderBase
        {
            /// <summary>
            /// The action is tied to version 2. It writes to RigLog, which exists only from version
            /// 2 on.
            /// </summary>
            protected override UpgradeActionList UpgradeActions => new UpgradeActionList { { 2, () => new LogAction() } };
        }

        private class LogAction : IUpgradeAction
        {
            public void Upgrade(ISession session)
            {
                session.CreateSQLQuery("INSERT INTO RigLog (Message) VALUES (:message)").SetString("message", "version 2 action").ExecuteUpdate();
            }
        }
    }

    public class RigKind : SuperEnumIntBase<RigKind>
    {
        public static readonly RigKind Drill = new RigKind(1, "Drill");
        public static readonly RigKind Bolter = new RigKind(2, "Bolter");

        /// <summary>
        /// The private constructor limits RigKind to the two instances above.
        /// </summary>
        private RigKind(int id, string displayName) : base(id, displayName)
        {
        }
    }

    public enum RigState
    {
        Working = 1,
        Idle = 2
    }

    public class Site
    {
        public virtual Guid Id { get; set; }
        public virtual string Name { get; set; }
    }

    public class Rig
    {
        public virtual Guid Id { get; set; }
        public virtual Site Site { get; set; }
        public virtual Site HomeSite { get; set; }
        public virtual RigKind Kind { get; set; }
        public virtual RigState State { get; set; }
        public virtual AcMatrix Orientation { get; set; }
    }

    public class SiteMap : ClassMap<Site>
    {
        public SiteMap()
        {
            // GuidComb makes the id when the entity is saved.
            Id(x => x.Id).GeneratedBy.GuidComb();
            Map(x => x.Name);
        }
    }

    public class RigMap : ClassMap<Rig>
    {
        public RigMap()
        {
            Id(x => x.Id).GeneratedBy.GuidComb();
            References(x => x.Site);
            // Two references to Site on one entity need mappings that stay apart, which the test
            // covers with North and South.
            References(x => x.HomeSite);
            Map(x => x.Kind);
            Map(x => x.State);
            Map(x => x.Orientation);
        }
    }
}
