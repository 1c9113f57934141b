/*
 * Converts between stored user address entities and AddressDto objects, and leaves all storage
 * work to the injected IAddress. Reads fetch entities and map them to DTOs, passing a null result
 * through as null. Writes map the DTO back to an entity, stamp it with the caller's user id, and
 * return the repository's success flag. The mapping configuration is built once per service
 * instance, and each call creates a mapper from it.
 */
using System.Collections.Generic;
using QuateVio.Areas.User.Data;
using AutoMapper;
using QuateVio.Areas.User.Dto.ShoppingCart;
using QuateVio.Areas.Property.Data.ShoppingCart;

namespace QuateVio.Areas.User.Services
{
    public class UserAddressService
    {
        private readonly IAddress _address;
        private readonly MapperConfiguration _config;

        public UserAddressService(IAddress address)
        {
            _address = address;

            // Both directions are registered because reads map entity to DTO, while add and delete
            // map the DTO back to an entity.
            _config = new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<UserAddress, AddressDto>();
                cfg.CreateMap<AddressDto, UserAddress>();
            });
        }

        public AddressDto GetUserAddress(int id, string UserId)
        {
            UserAddress model = _address.GetUserAddress(id, UserId);
            if (model == null)
                return null;

            IMapper mapper = _config.CreateMapper();
            AddressDto dto = mapper.Map<UserAddress, AddressDto>(model);
            return dto;
        }

        public List<AddressDto> GetUserAddressList(string UserId)
        {
            List<UserAddress> model = _address.GetUserAddressList(UserId);
            if (model == null)
                return null;

            IMapper mapper = _config.CreateMapper();
            List<AddressDto> dtos = mapper.Map<List<UserAddress>, List<AddressDto>>(model);
            return dtos;
        }

        public bool AddUserAddress(AddressDto addressDto, string UserId)
        {
            // A null DTO reports false without calling the repository.
            if (addressDto != null)
            {
                IMapper mapper = _config.CreateMapper();
                UserAddress model = mapper.Map<AddressDto, UserAddress>(addressDto);
                // Sets the user id after mapping, so the entity carries the caller-supplied user
                // id and not any value the mapping copied from the DTO.
                model.UserId = UserId;

                if (_address.AddUserAddress(model))
                    return true;
            }
            return false;
        }

        public bool DeleteUserAddress(AddressDto addressDto, string UserId)
        {
            if (addressDto != null)
            {
                IMapper mapper = _config.CreateMapper();
                UserAddress model = mapper.Map<AddressDto, UserAddress>(addressDto);
                model.UserId = UserId;

                if (_address.DeleteUserAddress(model))
                    return true;
            }
            return false;
        }
    }
}
