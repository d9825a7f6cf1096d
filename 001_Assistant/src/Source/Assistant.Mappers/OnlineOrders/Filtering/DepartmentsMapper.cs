/*
 * Maps a department DTO to its entity, returning null for a null DTO so that callers can pass an
 * optional department straight through.
 */
using Assistant.Data.Dtos.Organization.Structure;
using Assistant.Data.Entities.Organization;

namespace Assistant.Mappers.OnlineOrders.Filtering;

public static class DepartmentsMapper
{
	public static DepartmentEntity Map(this DepartmentDto dto)
	{
		if (dto is null)
		{
			return null;
		}
		
		return new DepartmentEntity(
			id: dto.Id,
			code: dto.Code,
			name: dto.Name,
			fullName: dto.FullName);
	}
}
