/*
 * Tests that the project's "connection" property chooses which of its connections Connections.Open
 * opens: a known name gives an open connection that Refresh hands back as the same object, still
 * open, and an unknown name gives null.
 */
using CCDB;
using Host;
using Xunit;

namespace BackEnd.Tests
{
    public class ConnectionsOpenProjectTests
    {
        private static HostProject Project()
        {
            // The description holds the "Pg" and "Maria" entries of TestProject.Connections, so
            // "Pg" below names an existing connection and "Missing" names none.
            return TestProject.Load("<application><project path=\"test.ccs\">" + TestProject.Connections + "</project></application>");
        }

        [Fact]
        public void OpenAndRefreshTheConnectionTheProjectNames()
        {
            HostProject project = Project();
            Connections connections = (Connections)project.connections;
            project.putProperty("connection", "Pg");

            IConnection connection = connections.Open(project.Proxy);
            Assert.Equal("Pg", connection.Name);
            Assert.Equal(ConnectionStates.Open, connection.State);

            Assert.Same(connection, connections.Refresh(project.Proxy));
            Assert.Equal(ConnectionStates.Open, connection.State);
        }

        [Fact]
        public void OpenGivesNullForANameTheProjectLacks()
        {
            HostProject project = Project();
            project.putProperty("connection", "Missing");

            Assert.Null(((Connections)project.connections).Open(project.Proxy));
        }
    }
}
