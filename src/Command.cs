public abstract class Command
{
    protected Command()
    {
    }

    // Not needed in this example but can be used to send some notifications
    // from inside a command
    void Execute()
    {
        //default execute does nothing
    }
}
