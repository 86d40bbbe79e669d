/*
 * The database back ends ConnectionBase can choose between.
 */
namespace SydeNo.Database
{
	public enum DatabaseType
	{
		Access,
		SQLServer
	}
}
