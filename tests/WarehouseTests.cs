/*
 * Runs the warehouse wrapper against a study folder made new for each test: the constructor names
 * it in the PMWAREHOUSE_DIR environment variable and writes two study files, a strategy of kind 2
 * that calls a function of kind 1. The tests read the studies back through WarehouseIf and
 * StudyInfoM, and through Module1's native calls for counts, release and disconnect. They check
 * the copied properties, the caller and callee links, unknown kinds, a missing folder and a
 * refresh. The last two tests show that a warehouse was closed by pointing the variable at an
 * empty folder and opening it again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using PMWarehouseWrapper;
using Xunit;

// The warehouse setting is one per process, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PMWarehouseWrapper.Tests
{
    public class WarehouseTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance of the class for each test, so each test gets its own folder
        /// and Dispose removes it with everything written into it.
        /// </summary>
        private readonly string m_sFolder = Path.Combine(Path.GetTempPath(), "pmwarehouse-" + Guid.NewGuid().ToString("N"));

        public WarehouseTests()
        {
            Directory.CreateDirectory(m_sFolder);
            Environment.SetEnvironmentVariable("PMWAREHOUSE_DIR", m_sFolder);
            // Each study file is a list of "Key: value" lines with Source last, taking all the
            // lines after it; an Input line is name | type | default, and Flags lists the set
            // flags by name.
            Write("cross.txt", "Name: MovAvgCross\nKind: 2\nID: 101\nFlags: Verified Buy Short UsesOpenNextBar\nReturnType: 3\n" +
                "Date: 2026-11-02\nTime: 14:05:00\nNotes: Buys when the fast average crosses over the slow one\n" +
                "Input: Price | NumericSeries | Close\nInput: Fast | Numeric | 9\nInput: Slow | Numeric | 18\n" +
                "Calls: AverageFC\nSource:\nif AverageFC(Price, Fast) crosses over AverageFC(Price, Slow) then\n\tbuy next bar at market;\n");
            // The Price input ends with "| " and no default, which
            // GetStudies_CopiesEveryPropertyOfTheStudiesAndTheirInputs expects to come back as an
            // empty string.
            Write("average.txt", "Name: AverageFC\nKind: 1\nID: 7\nFlags: Protected TokenOnly Sell Cover\nReturnType: 1\n" +
                "Date: 2025-01-01\nTime: 09:00:00\nNotes: Fast average\nInput: Price | NumericSeries | \nInput: Length | Numeric | 10\n" +
                "Source:\nAverageFC = Summation(Price, Length) / Length;\n");
        }

        public void Dispose()
        {
            Directory.Delete(m_sFolder, true);
        }

        private void Write(string file, string text)
        {
            File.WriteAllText(Path.Combine(m_sFolder, file), text);
        }

        private static StudyInfoM Find(WarehouseIf warehouse, uint nWHType, string name)
        {
            // Single throws when no study or more than one study of that kind has the name, so a
            // test fails on a missing or duplicated study as well as on a wrong property.
            return warehouse.GetStudies(nWHType).Single(study => study.Name == name);
        }

        [Fact]
        public void Instance_OpensTheDefaultWarehouseWithTheStudiesOfEveryKind()
        {
            WarehouseIf warehouse = WarehouseIf.Instance;
            try
            {
                Assert.Equal(new[] { "MovAvgCross" }, warehouse.GetStudies(2).Select(study => study.Name));
                Assert.Equal(new[] { "AverageFC" }, warehouse.GetStudies(1).Select(study => study.Name));
                // Kind 4 has no files in the folder, so its list is empty rather than null.
                Assert.Empty(warehouse.GetStudies(4));
            }
            finally
            {
                warehouse.Dispose();
            }
        }

        [Fact]
        public void GetStudies_CopiesEveryPropertyOfTheStudiesAndTheirInputs()
        {
            using (WarehouseIf warehouse = new WarehouseIf())
            {
                StudyInfoM cross = Find(warehouse, 2, "MovAvgCross");
                StudyInfoM average = Find(warehouse, 1, "AverageFC");

                Assert.Equal("if AverageFC(Price, Fast) crosses over AverageFC(Price, Slow) then\n\tbuy next bar at market;\n", cross.SourceCode);
                // The values are boxed and compared with Equals, so their types count: WHType must
                // be the uint 2u, while ReturnType and ID must be ints; a uint 3 would not equal
                // the int 3.
                Assert.Equal(new object[] { "2026-11-02", "14:05:00", "Buys when the fast average crosses over the slow one", 2u, 3, 101 },
                    new object[] { cross.DateString, cross.TimeString, cross.Notes, cross.WHType, cross.ReturnType, cross.ID });
                // The flags are read in the order Protected, TokenOnly, Verified, Buy, Sell,
                // Short, Cover, UsesOpenNextBar; "Verified Buy Short UsesOpenNextBar" sets the
                // third, fourth, sixth and eighth.
                Assert.Equal(new[] { false, false, true, true, false, true, false, true },
                    new[] { cross.IsProtected, cross.IsTokenOnly, cross.IsVerified, cross.IsBuy, cross.IsSell, cross.IsShort, cross.IsCover, cross.UsesOpenNextBar });
                Assert.Equal(new[] { true, true, false, false, true, false, true, false },
                    new[] { average.IsProtected, average.IsTokenOnly, average.IsVerified, average.IsBuy, average.IsSell, average.IsShort, average.IsCover, average.UsesOpenNextBar });
                Assert.Equal(new[] { "Price NumericSeries Close", "Fast Numeric 9", "Slow Numeric 18" },
                    cross.InputInfo.Select(input => input.Name + " " + input.Type + " " + input.DefaultValue));
                Assert.Equal("", average.InputInfo.First().DefaultValue);
                Assert.Equal(new[] { "AverageFC" }, cross.Callees.Select(study => study.Name));
                Assert.Equal(new[] { "MovAvgCross" }, average.Callers.Select(study => study.Name));
                Assert.Empty(cross.Callers);
            }
        }

        [Fact]
        public void GetStudies_EndsForStudiesThatCallEachOtherOrThemselves()
        {
            // Ping calls Pong and itself, and Pong calls Ping back, so the links form cycles; the
            // test passes only if reading them ends and each study appears once per list.
            Write("ping.txt", "Name: Ping\nKind: 1\nCalls: Pong\nCalls: Ping\nSource:\nPing = Pong;\n");
            Write("pong.txt", "Name: Pong\nKind: 1\nCalls: Ping\nSource:\nPong = Ping;\n");
            using (WarehouseIf warehouse = new WarehouseIf())
            {
                List<StudyInfoM> functions = warehouse.GetStudies(1).ToList();
                StudyInfoM ping = functions.Single(study => study.Name == "Ping");
                StudyInfoM pong = functions.Single(study => study.Name == "Pong");

                // The expected callees follow the order of the Calls lines in the file, Pong
                // before Ping.
                Assert.Equal(new[] { pong, ping }, ping.Callees);
                Assert.Equal(new[] { ping }, pong.Callees);
                Assert.Equal(new[] { ping, pong }, ping.Callers);
            }
        }

        [Fact]
        public void GetStudies_GivesNoStudiesForAKindOutsideTheTable()
        {
            Write("other.txt", "Name: Other\nKind: 5\nSource:\n");
            using (WarehouseIf warehouse = new WarehouseIf())
            {
                Assert.Empty(warehouse.GetStudies(5));
                // 65538 is 65536 + 2, so a kind cut to its low 16 bits would read as strategies;
                // the test expects no studies for it.
                Assert.Empty(warehouse.GetStudies(65538));
            }
        }

        [Fact]
        public void Instance_WithoutAWarehouseFolderGivesNoStudies()
        {
            // The named folder is never made, and the wrapper must give an empty list instead of
            // throwing.
            Environment.SetEnvironmentVariable("PMWAREHOUSE_DIR", Path.Combine(m_sFolder, "missing"));
            using (WarehouseIf warehouse = new WarehouseIf())
            {
                Assert.Empty(warehouse.GetStudies(2));
            }
        }

        [Fact]
        public unsafe void GetWHCount_CountsTheStudiesLoadedAndDisconnectClosesOnce()
        {
            Write("second.txt", "Name: Second\nKind: 2\nSource:\n");
            WHManager* pWarehouse = Module1.CreateWHManager();
            // Kind 2 now has MovAvgCross and Second, kind 1 has AverageFC, and kinds 4 and 0 have
            // nothing, which gives 2, 1, 0, 0.
            Assert.Equal(new[] { 2, 1, 0, 0 }, new[] { 2, 1, 4, 0 }.Select(kind => Module1.GetWHCount(pWarehouse, (ushort)kind)));
            Assert.True(Module1.ReleaseAllPrograms(pWarehouse));
            Assert.Equal(0, Module1.GetWHCount(pWarehouse, 2));
            Assert.True(Module1.Disconnect(pWarehouse));
            // A second Disconnect on the same manager returns false, showing that the warehouse is
            // closed only once.
            Assert.False(Module1.Disconnect(pWarehouse));
            Module1.delete(pWarehouse, 116u);
        }

        [Fact]
        public void RefreshStrategyList_ReadsTheStrategiesAgainAndKeepsTheOtherKinds()
        {
            Write("old.txt", "Name: Old\nKind: 2\nSource:\n");
            using (WarehouseIf warehouse = new WarehouseIf())
            {
                StudyInfoM average = Find(warehouse, 1, "AverageFC");
                File.Delete(Path.Combine(m_sFolder, "old.txt"));
                Write("cross.txt", "Name: MovAvgCross\nKind: 2\nInput: Length | Numeric | 20\nSource:\nbuy;\n");
                Write("breakout.txt", "Name: Breakout\nKind: 2\nCalls: AverageFC\nSource:\nsell;\n");
                // AverageFC is changed on disk too, but the asserts below expect its old source,
                // so only kind 2 is read again.
                Write("average.txt", "Name: AverageFC\nKind: 1\nSource:\nchanged;\n");

                warehouse.RefreshStrategyList();

                Assert.Equal(new[] { "Breakout", "MovAvgCross" }, warehouse.GetStudies(2).Select(study => study.Name));
                StudyInfoM cross = Find(warehouse, 2, "MovAvgCross");
                Assert.Equal("buy;\n", cross.SourceCode);
                Assert.Equal("Length", Assert.Single(cross.InputInfo).Name);
                Assert.Empty(cross.Callees);
                StudyInfoM refreshed = Find(warehouse, 1, "AverageFC");
                Assert.Equal(average.SourceCode, refreshed.SourceCode);
                // AverageFC's callers are rebuilt from the new strategies: MovAvgCross no longer
                // calls it and Breakout does.
                Assert.Equal(new[] { "Breakout" }, refreshed.Callers.Select(study => study.Name));
            }
        }

        /// <summary>
        /// A closed warehouse library reads the setting again at the next open, so a wrapper
        /// opened on an empty folder then finds no strategies.
        /// </summary>
        private void AssertTheWarehouseWasClosed()
        {
            string other = Path.Combine(m_sFolder, "other");
            Directory.CreateDirectory(other);
            // The variable changes only after the wrapper under test was closed; if that warehouse
            // were still open, the new wrapper would still see the first folder and its strategy.
            Environment.SetEnvironmentVariable("PMWAREHOUSE_DIR", other);
            using (WarehouseIf reopened = new WarehouseIf())
            {
                Assert.Empty(reopened.GetStudies(2));
            }
        }

        [Fact]
        public void Dispose_ClosesTheWarehouseAndASecondCallDoesNothing()
        {
            WarehouseIf warehouse = new WarehouseIf();
            warehouse.Dispose();
            // The second Dispose must not throw or close anything again.
            warehouse.Dispose();

            AssertTheWarehouseWasClosed();
        }

        /// <summary>
        /// Without inlining, the only reference to the wrapper is in this method's frame, so it
        /// cannot be reached once the call returns and the collection in the caller can finalize
        /// it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void OpenAndForget()
        {
            new WarehouseIf().GetStudies(2);
        }

        [Fact]
        public void Finalizer_CleansUpAWarehouseThatWasNeverDisposed()
        {
            OpenAndForget();
            GC.Collect();
            // Waiting for the finalizers makes sure the wrapper's finalizer has run before the
            // warehouse is checked for being closed.
            GC.WaitForPendingFinalizers();

            AssertTheWarehouseWasClosed();
        }
    }
}
