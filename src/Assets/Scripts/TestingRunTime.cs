/*
 * A plain holder that pairs an integer key with a name.
 */
using UnityEngine;

public class TestingRunTime {

    public int keyName;
    public string name;
    public TestingRunTime()
    {

    }
    public TestingRunTime(int keyName,string name)
    {
        this.keyName = keyName;
        this.name = name;

    }
}
