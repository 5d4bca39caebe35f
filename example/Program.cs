/*
 * Reads each kind's studies from the warehouse singleton and writes their fields, inputs, call
 * links and indented source to the console. Main prints every kind, prints kind 2 again after the
 * refresh, and disposes the warehouse only once all printing is done.
 */
using System;
using System.Linq;
using PMWarehouseWrapper;

// Prints every study of the default warehouse by kind, refreshes the strategies (kind 2), prints
// them again and disposes the wrapper. The warehouse is the folder that PMWAREHOUSE_DIR names.
internal static class Program
{
    /// <summary>
    /// These are the kinds of Module1.WHTypes in the same order, so the output follows the
    /// manager's table.
    /// </summary>
    private static readonly uint[] Kinds = { 2, 1, 4, 0, 3, 1026, 2562, 3074, 1282 };

    private static void Print(WarehouseIf warehouse, uint kind)
    {
        foreach (StudyInfoM study in warehouse.GetStudies(kind))
        {
            Console.WriteLine("Kind {0}: {1} (ID {2}, return type {3})", study.WHType, study.Name, study.ID, study.ReturnType);
            Console.WriteLine("  Date {0}, time {1}, notes: {2}", study.DateString, study.TimeString, study.Notes);
            Console.WriteLine("  Protected {0}, token only {1}, verified {2}, buy {3}, sell {4}, short {5}, cover {6}, uses open next bar {7}",
                study.IsProtected, study.IsTokenOnly, study.IsVerified, study.IsBuy, study.IsSell, study.IsShort, study.IsCover, study.UsesOpenNextBar);
            foreach (InputInfoM input in study.InputInfo)
            {
                Console.WriteLine("  Input {0}: {1} = {2}", input.Name, input.Type, input.DefaultValue);
            }
            Console.WriteLine("  Callees: {0}", string.Join(", ", study.Callees.Select(callee => callee.Name)));
            Console.WriteLine("  Callers: {0}", string.Join(", ", study.Callers.Select(caller => caller.Name)));
            Console.WriteLine("  Source:");
            // TrimEnd drops trailing line breaks first, so no empty indented line follows the last
            // line, and every other line gains four spaces.
            Console.WriteLine("    " + study.SourceCode.TrimEnd().Replace("\n", "\n    "));
        }
    }

    private static void Main()
    {
        WarehouseIf warehouse = WarehouseIf.Instance;
        foreach (uint kind in Kinds)
        {
            Print(warehouse, kind);
        }
        warehouse.RefreshStrategyList();
        Console.WriteLine("After RefreshStrategyList:");
        Print(warehouse, 2);
        // Dispose comes last, and the warehouse is not used after it.
        warehouse.Dispose();
    }
}
