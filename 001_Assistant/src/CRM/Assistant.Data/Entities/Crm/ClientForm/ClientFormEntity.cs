/*
 * Immutable client form snapshot holding the CanAdd and CanEdit flags, an optional FormId,
 * personal and work contact details, optional attributes, a list of extra fields and expert data.
 * HasCar, HasChildren and IsLpMember are nullable booleans, so null is kept distinct from false.
 * Fields is stored as given and is not replaced when null. The constructor takes fields after
 * lpType, so positional callers must follow the parameter order, which differs from the property
 * order.
 */
using System;
using System.Collections.Generic;

namespace Assistant.Data.Entities.Crm.ClientForm
{
    public class ClientFormEntity
    {
        public ClientFormEntity(bool canAdd, 
            bool canEdit, 
            long? formId,
            string name,
            string lastName,
            string secondName,
            DateTime? birthDate,
            string phoneWork,
            string emailWork,
            bool? hasCar,
            bool? hasChildren,
            string gender,
            bool? isLpMember,
            string lpType,
            List<ClientFormFieldEntity> fields, 
            long? expertPotamusId,
            string expertName)
        {
            CanAdd = canAdd;
            CanEdit = canEdit;
            FormId = formId;
            Fields = fields;
            Name = name;
            LastName = lastName;
            SecondName = secondName;
            BirthDate = birthDate;
            PhoneWork = phoneWork;
            EmailWork = emailWork;
            HasCar = hasCar;
            HasChildren = hasChildren;
            Gender = gender;
            IsLpMember = isLpMember;
            LpType = lpType;
            ExpertPotamusId = expertPotamusId;
            ExpertName = expertName;
        }

        public bool CanAdd { get; }
        
        public bool CanEdit { get; }
        
        public long? FormId { get; }
        
        public string Name { get; }
        
        public string LastName { get; }
        
        public string SecondName { get; }
        
        public DateTime? BirthDate { get; }
        
        public string PhoneWork { get; }
        
        public string EmailWork { get; }
        
        public bool? HasCar { get; }
        
        public bool? HasChildren { get; }
        
        public string Gender { get; }
        
        public bool? IsLpMember { get; }
        
        public string LpType { get; }
        
        public List<ClientFormFieldEntity> Fields { get; }

        public long? ExpertPotamusId { get; }
        
        public string ExpertName { get; }
    }
}
