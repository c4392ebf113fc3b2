/*
 * Maps a numeric property identifier, and for some identifiers also the numeric object type, to
 * the ApplicationDatatypes value a decoder should expect. It also reports, through a ref flag,
 * whether that property is decoded as an array. The first DecodeDataType overload holds the whole
 * table as one switch on the property id, with nested switches or if chains on the object type for
 * ids whose data type depends on the object. The second overload wraps the first and returns
 * AdtNull when the value string is exactly "Null", but still runs the lookup so the array flag is
 * set. The class keeps no fields, so calls need no order and any instance gives the same answers.
 */
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.PacketDecoders.Coordinators
{
    using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.BacnetDataTypes;
    /// <summary>
    /// This class is used to find DataType for different Bacnet object types
    /// </summary>
    internal class ApplicationDataTypeFetcher
    {
        #region Methods
        /// <summary>
        /// Method to find DataType for different Bacnet object types
        /// </summary>
        /// <param name="objtype">Object type.</param>
        /// <param name="propid">Property type.</param>
        /// <param name="isPropertyArray">BACnet Property is array or not.</param>
        /// <returns>A BACnet Datatype.</returns>
        public ApplicationDatatypes DecodeDataType(long objtype, long propid, ref bool isPropertyArray)
        {
            // Starting value that survives whenever no branch assigns a type, for example property
            // 85 with object type 8, which matches none of the inner cases and so returns
            // AdtAnyPrimitive.
            ApplicationDatatypes appDataType = ApplicationDatatypes.AdtAnyPrimitive;
            // The flag is cleared before any lookup so a true value left by the caller's previous
            // call never leaks into this result. Only the branches that set it true mark a
            // property as an array.
            isPropertyArray = false;
            // C# rejects duplicate case labels, so each property id can sit in only one group
            // below; moving an id means removing it from its old group first. Because propid is a
            // long, ids outside every listed value, including negative ones, reach the default
            // branch.
            switch (propid)
            {
                // Scalar boolean properties: the type is fixed for every object type, and the
                // array flag stays false as cleared above.
                case 9:
                case 13:
                case 24:
                case 47:
                case 51:
                case 81:
                case 99:
                case 133:
                case 144:
                case 549:
                case 552:
                case 603:
                case 612:
                case 624:
                case 712:
                case 720:
                case 729:
                case 818:
                case 925:
                case 926:
                case 1046:
                case 1047:
                {
                    appDataType = ApplicationDatatypes.AdtBoolean;
                    break;
                }
                // Scalar unsigned properties, independent of the object type; the array flag stays
                // false.
                case 10:
                case 11:
                case 15:
                case 17:
                case 33:
                case 42:
                case 62:
                case 63:
                case 64:
                case 66:
                case 67:
                case 73:
                case 74:
                case 88:
                case 89:
                case 95:
                case 98:
                case 113:
                case 118:
                case 120:
                case 124:
                case 126:
                case 128:
                case 134:
                case 137:
                case 139:
                case 140:
                case 141:
                case 145:
                case 146:
                case 147:
                case 148:
                case 153:
                case 155:
                case 162:
                case 167:
                case 173:
                case 177:
                case 178:
                case 180:
                case 182:
                case 186:
                case 190:
                case 191:
                case 303:
                case 304:
                case 305:
                case 306:
                case 307:
                case 308:
                case 354:
                case 529:
                case 538:
                case 551:
                case 564:
                case 568:
                case 584:
                case 600:
                case 604:
                case 605:
                case 628:
                case 634:
                case 704:
                case 717:
                case 731:
                case 814:
                case 815:
                case 914:
                case 918:
                case 921:
                case 922:
                case 923:
                case 924:
                case 928:
                case 930:
                case 931:
                case 932:
                case 934:
                case 1013:
                case 1020:
                case 1021:
                case 1032:
                case 1033:
                case 1037:
                case 1038:
                case 1039:
                case 1040:
                case 1042:
                case 1043:
                {
                    appDataType = ApplicationDatatypes.AdtUnsigned;
                    break;
                }
                // Scalar signed integer properties, independent of the object type.
                case 119:
                case 819:
                case 927:
                case 942:
                case 1049:
                case 1050:
                case 1051:
                case 1052:
                case 1053:
                case 1054:
                {
                    appDataType = ApplicationDatatypes.AdtInteger;
                    break;
                }
                // Scalar real (floating point) properties, independent of the object type.
                case 14:
                case 21:
                case 22:
                case 25:
                case 26:
                case 34:
                case 45:
                case 49:
                case 59:
                case 61:
                case 65:
                case 68:
                case 69:
                case 93:
                case 106:
                case 108:
                case 125:
                case 127:
                case 135:
                case 136:
                case 151:
                case 156:
                case 176:
                case 188:
                case 601:
                case 606:
                case 607:
                case 608:
                case 609:
                case 610:
                case 614:
                case 615:
                case 616:
                case 618:
                case 619:
                case 620:
                case 621:
                case 623:
                case 626:
                case 627:
                case 630:
                case 933:
                case 1017:
                case 1022:
                case 1034:
                case 1035:
                {
                    appDataType = ApplicationDatatypes.AdtReal;
                    break;
                }
                // Scalar character string properties; the array forms of character strings are
                // handled separately further down.
                case 4:
                case 12:
                case 28:
                case 29:
                case 31:
                case 43:
                case 44:
                case 46:
                case 48:
                case 58:
                case 70:
                case 77:
                case 91:
                case 121:
                case 168:
                case 512:
                case 513:
                case 526:
                case 532:
                case 540:
                case 542:
                case 548:
                case 553:
                case 557:
                case 559:
                case 560:
                case 561:
                case 562:
                case 595:
                case 643:
                case 713:
                case 714:
                case 715:
                case 716:
                case 718:
                case 719:
                case 721:
                case 723:
                case 812:
                case 813:
                case 816:
                case 820:
                case 912:
                case 913:
                case 915:
                case 917:
                case 919:
                case 920:
                case 935:
                case 943:
                case 1041:
                {
                    appDataType = ApplicationDatatypes.AdtCharString;
                    break;
                }
                // Scalar bit string properties.
                case 0:
                case 1:
                case 35:
                case 52:
                case 96:
                case 97:
                case 111:
                case 352:
                {
                    appDataType = ApplicationDatatypes.AdtBitString;
                    break;
                }
                // Scalar enumerated properties; enumerated arrays are a separate group further
                // down, so an id must go in the right one.
                case 6:
                case 20:
                case 27:
                case 36:
                case 37:
                case 41:
                case 50:
                case 72:
                case 79:
                case 82:
                case 84:
                case 90:
                case 92:
                case 94:
                case 100:
                case 103:
                case 107:
                case 112:
                case 117:
                case 158:
                case 160:
                case 161:
                case 163:
                case 164:
                case 602:
                case 611:
                case 613:
                case 622:
                case 631:
                case 632:
                case 633:
                case 929:
                case 1012:
                case 1036:
                case 1048:
                {
                    appDataType = ApplicationDatatypes.AdtEnumerated;
                    break;
                }
                // Single ids mapped to the date, time, object identifier and octet string types
                // follow, each scalar.
                case 56:
                {
                    appDataType = ApplicationDatatypes.AdtDate;
                    break;
                }
                case 57:
                {
                    appDataType = ApplicationDatatypes.AdtTime;
                    break;
                }
                case 75:
                case 183:
                {
                    appDataType = ApplicationDatatypes.AdtObjectId;
                    break;
                }
                case 800:
                {
                    appDataType = ApplicationDatatypes.AdtOctetString;
                    break;
                }
                // For property 85 the data type depends on the object type. An object type not
                // listed keeps AdtAnyPrimitive and a false array flag.
                case 85:
                    {
                        // Each break inside this inner switch leaves only the inner switch; the
                        // break after it is what leaves the outer switch.
                        switch (objtype)
                        {
                            case 0:
                            case 1:
                            case 2:
                            case 12:
                            case 130:
                            case 132:
                            {
                                appDataType = ApplicationDatatypes.AdtReal;
                                break;
                            }
                            case 3:
                            case 4:
                            case 5:
                            case 21:
                            case 22:
                            case 131:
                            {
                                appDataType = ApplicationDatatypes.AdtEnumerated;
                                break;
                            }
                            case 6:
                            {
                                appDataType = ApplicationDatatypes.AdtBoolean;
                                break;
                            }
                            case 7:
                            case 13:
                            case 14:
                            case 19:
                            case 23:
                            {
                                appDataType = ApplicationDatatypes.AdtUnsigned;
                                break;
                            }
                            // Object type 11 is the only object type here that also marks the
                            // property as an array, typed as AdtReadAccessResult.
                            case 11:
                            {
                                appDataType = ApplicationDatatypes.AdtReadAccessResult;
                                isPropertyArray = true;
                                break;
                            }
                        }
                        // Needed to leave the outer switch; without it the case block would not
                        // compile, since C# forbids falling through to the next case.
                        break;
                    }
                // Properties 87 and 104 share one object-type mapping and differ only in the array
                // flag. Example: object type 1 gives AdtReal for both, with the flag true for 87
                // and false for 104.
                case 87:
                case 104:
                {
                    // Object types not listed here leave AdtAnyPrimitive in place.
                    switch (objtype)
                    {
                        case 1:
                        case 2:
                        case 130:
                        {
                            appDataType = ApplicationDatatypes.AdtReal;
                            break;
                        }
                        case 4:
                        case 5:
                        case 131:
                        {
                            appDataType = ApplicationDatatypes.AdtEnumerated;
                            break;
                        }
                        case 14:
                        case 19:
                        {
                            appDataType = ApplicationDatatypes.AdtUnsigned;
                            break;
                        }
                    }
                    // Runs after the inner switch whatever it matched, so property 87 with an
                    // unlisted object type such as 3 returns AdtAnyPrimitive yet still reports an
                    // array.
                    if (propid == 87)
                    {
                        isPropertyArray = true;
                    }
                    break;
                }
                // Properties 7 and 39 only have a type for four object types, and those are always
                // arrays. Any other object type returns AdtAnyPrimitive with the flag false.
                case 7:
                case 39:
                    {
                        if ((objtype == 13) ||
                            (objtype == 19))
                        {
                            appDataType = ApplicationDatatypes.AdtUnsigned;
                            isPropertyArray = true;
                        }
                        else if (
                            (objtype == 21) ||
                            (objtype == 22))
                        {
                            appDataType = ApplicationDatatypes.AdtEnumerated;
                            isPropertyArray = true;
                        }
                        break;
                    }
                // Property 2 is an array of AdtAction for object type 7 but a scalar enumerated
                // value for object type 12; other object types keep the defaults.
                case 2:
                    {
                        if (objtype == 7)
                        {
                            appDataType = ApplicationDatatypes.AdtAction;
                            isPropertyArray = true;
                        }
                        else if (objtype == 12)
                        {
                            appDataType = ApplicationDatatypes.AdtEnumerated;
                        }
                        break;
                    }
                // Property 40 is scalar for both recognised object types. Only the element type
                // changes: enumerated for 4, unsigned for 14.
                case 40:
                    {
                        if (objtype == 4)
                        {
                            appDataType = ApplicationDatatypes.AdtEnumerated;
                        }
                        else if (objtype == 14)
                        {
                            appDataType = ApplicationDatatypes.AdtUnsigned;
                        }
                        break;
                    }
                // Property 86 is unsigned for every object type, but only object type 15 treats it
                // as an array.
                case 86:
                    {
                        appDataType = ApplicationDatatypes.AdtUnsigned;
                        if (objtype == 15)
                        {
                            isPropertyArray = true;
                        }
                        break;
                    }
                // Properties 3 and 110 are arrays of character strings for every object type. This
                // differs from the scalar character string group above.
                case 3:
                case 110:
                {
                    appDataType = ApplicationDatatypes.AdtCharString;
                    isPropertyArray = true;
                    break;
                }
                // Property 130 and property 157 share the AdtTimeStamp type. Only 130 is an array.
                case 130:
                {
                    appDataType = ApplicationDatatypes.AdtTimeStamp;
                    isPropertyArray = true;
                    break;
                }
                case 157:
                {
                    appDataType = ApplicationDatatypes.AdtTimeStamp;
                    isPropertyArray = false;
                    break;
                }
                // Scalar date-time properties.
                case 16:
                case 71:
                case 114:
                case 115:
                case 129:
                case 138:
                case 142:
                case 143:
                case 149:
                case 150:
                case 179:
                case 189:
                case 192:
                {
                    appDataType = ApplicationDatatypes.AdtDateTime;
                    break;
                }
                // Scalar device object property references.
                case 78:
                case 132:
                case 649:
                case 671:
                {
                    appDataType = ApplicationDatatypes.AdtDeviceObjectPropertyReference;
                    break;
                }
                // From here on, ids that map to structured types appear. Many of them also set the
                // array flag, and the flag is what distinguishes pairs such as 101 and 116 that
                // share a type.
                case 23:
                {
                    appDataType = ApplicationDatatypes.AdtCalendarEntry;
                    isPropertyArray = true;
                    break;
                }
                case 152:
                {
                    appDataType = ApplicationDatatypes.AdtCovSubscription;
                    isPropertyArray = true;
                    break;
                }
                case 5:
                {
                    appDataType = ApplicationDatatypes.AdtVtSession;
                    isPropertyArray = true;
                    break;
                }
                // Three ids share the address binding type, and all are arrays.
                case 30:
                case 170:
                case 171:
                {
                    appDataType = ApplicationDatatypes.AdtAddressBinding;
                    isPropertyArray = true;
                    break;
                }
                case 116:
                {
                    appDataType = ApplicationDatatypes.AdtRecipientAddr;
                    isPropertyArray = true;
                    break;
                }
                case 55:
                {
                    appDataType = ApplicationDatatypes.AdtSessionKey;
                    isPropertyArray = true;
                    break;
                }
                // Object list properties, always reported as arrays.
                case 76:
                case 154:
                case 516:
                case 565:
                case 579:
                {
                    appDataType = ApplicationDatatypes.AdtObjectList;
                    isPropertyArray = true;
                    break;
                }
                // Array counterpart of the scalar enumerated group; the same element type but with
                // the flag set.
                case 122:
                case 166:
                case 175:
                {
                    appDataType = ApplicationDatatypes.AdtEnumerated;
                    isPropertyArray = true;
                    break;
                }
                case 83:
                {
                    appDataType = ApplicationDatatypes.AdtEventParameter;
                    break;
                }
                // Same type as property 116 but scalar, since the array flag is left false here.
                case 101:
                {
                    appDataType = ApplicationDatatypes.AdtRecipientAddr;
                    break;
                }
                case 53:
                {
                    appDataType = ApplicationDatatypes.AdtReadAccessSpec;
                    isPropertyArray = true;
                    break;
                }
                case 159:
                case 165:
                {
                    appDataType = ApplicationDatatypes.AdtDeviceObjectReference;
                    isPropertyArray = true;
                    break;
                }
                // Scalar object property references. Property 54 below uses the same type as an
                // array.
                case 19:
                case 60:
                case 181:
                {
                    appDataType = ApplicationDatatypes.AdtObjPropRef;
                    break;
                }
                case 109:
                {
                    appDataType = ApplicationDatatypes.AdtSetpointReference;
                    isPropertyArray = true;
                    break;
                }
                case 102:
                {
                    appDataType = ApplicationDatatypes.AdtDestination;
                    isPropertyArray = true;
                    break;
                }
                case 32:
                {
                    appDataType = ApplicationDatatypes.AdtDateRange;
                    break;
                }
                case 123:
                {
                    appDataType = ApplicationDatatypes.AdtDailySchedule;
                    isPropertyArray = true;
                    break;
                }
                case 38:
                {
                    appDataType = ApplicationDatatypes.AdtSpecialEvent;
                    isPropertyArray = true;
                    break;
                }
                // Array counterpart of the scalar AdtObjPropRef group above.
                case 54:
                {
                    appDataType = ApplicationDatatypes.AdtObjPropRef;
                    isPropertyArray = true;
                    break;
                }
                case 131:
                {
                    appDataType = ApplicationDatatypes.AdtLogRecord;
                    isPropertyArray = true;
                    break;
                }
                // Boolean arrays, separate from the scalar boolean group at the top of the switch.
                case 169:
                case 172:
                {
                    appDataType = ApplicationDatatypes.AdtBoolean;
                    isPropertyArray = true;
                    break;
                }
                // Three single ids mapped to scalar structured types.
                case 184:
                {
                    appDataType = ApplicationDatatypes.AdtAccumulatorRecord;
                    break;
                }
                case 185:
                {
                    appDataType = ApplicationDatatypes.AdtPreScale;
                    break;
                }
                case 187:
                {
                    appDataType = ApplicationDatatypes.AdtScale;
                    break;
                }
                // Arrays of unsigned values, unlike the scalar unsigned group near the top.
                case 519:
                case 520:
                case 536:
                case 539:
                case 541:
                case 543:
                {
                    appDataType = ApplicationDatatypes.AdtUnsigned;
                    isPropertyArray = true;
                    break;
                }
                // Arrays of real values, unlike the scalar real group.
                case 533:
                case 537:
                {
                    appDataType = ApplicationDatatypes.AdtReal;
                    isPropertyArray = true;
                    break;
                }
                // The order of the two assignments does not matter, since nothing reads either
                // value before the method returns.
                case 1044:
                {
                    isPropertyArray = true;
                    appDataType = ApplicationDatatypes.AdtSlaveList;
                    break;
                }
                // Any unlisted property id returns AdtAnyPrimitive with the flag false. A decoder
                // must therefore be able to handle any primitive tag for such ids.
                default:
                {
                    appDataType = ApplicationDatatypes.AdtAnyPrimitive;
                    break;
                }
            }
            // Every branch ends in break, so control always reaches this single return with the
            // type and flag chosen by exactly one case.
            return appDataType;
        }
         /// <summary>
        /// Method to find DataType for different Bacnet object types, It takes care about Null value also 
        /// </summary>
        /// <param name="parentBacnetObjectType">Parent Bacnet object type.</param>
        /// <param name="propertyId">Property identifier.</param>
        /// <param name="isPropertyArray">bool</param>
        /// <param name="value">BACnet value.</param>
        /// <returns>A BACnet Datatype.</returns>
        public ApplicationDatatypes DecodeDataType(long parentBacnetObjectType, uint propertyId, ref bool isPropertyArray, string value)
        {
            // The comparison is ordinal and case-sensitive, so only the exact text "Null" takes
            // this path; "null" or "NULL" do not. A null value string compares as less than "Null"
            // and so falls through to the ordinary lookup.
            if (string.Compare(value, "Null", System.StringComparison.Ordinal) == 0)
            {
                // The returned type is discarded. The call is made only so the ref flag gets the
                // same array setting as a non-null value would. Example: property 87 on object
                // type 1 with value "Null" returns AdtNull with the flag true.
                this.DecodeDataType(parentBacnetObjectType, propertyId, ref isPropertyArray);
                return ApplicationDatatypes.AdtNull;
            }

            // The uint property id widens to long on its own, so this resolves to the
            // three-argument overload above rather than recursing into this one.
            return this.DecodeDataType(parentBacnetObjectType, propertyId, ref isPropertyArray);
        }
        #endregion
    }
}
