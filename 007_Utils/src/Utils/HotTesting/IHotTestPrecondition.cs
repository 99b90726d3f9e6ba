namespace Utils.HotTesting
{
    /// <summary>
    /// A requirement that a test relies on. Fullfill returns whether it is met, and State holds the
    /// current state.
    /// </summary>
    public interface IHotTestPrecondition // Jako soucast pro IHotTest
    {
        string Name { get; }
        PreconditionState State { get; }
        TestDependency Dependency { get; } // Testy vyzadujici prihlasenou session, anonymni session nebo je to zlhostejne?
        object Result { get; } // Obecny objekt, nad kterym muze zavisly test dostavat informace (Poslouzi pro DAO kontext)

        PreconditionState Fullfill(HotTestManager manager); // Spusti kontrolu splneni, vlastni precondition, ten musi vnitrne osetrit kontrolu 
        // ze byl jiz Fullfill spusten a pozadavek nove nespoustet znovu
    }
}
