/*
 * Gives a name to one fixed employee id that code refers to.
 */
namespace MetaFiz {
	public enum EEmployeeId {
		Mouse = 49,
	}
}
