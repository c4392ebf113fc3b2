/*
 * Maps property names to fixed integer ids in a single enum with an int underlying type, so a
 * member converts to its id by a plain cast and an id read back casts to a member. Each member
 * sets its number explicitly, and members are grouped by area rather than sorted by value. The
 * core list runs from 0 to 174, and additions sit between 303 and 1054. No two members share a
 * value, so every defined id maps back to exactly one name.
 */
namespace Honeywell.CPOpen.Interfaces.Common
{
    /// <summary>
    /// Property identifiers sent to devices; each number is the wire value, so existing numbers
    /// must not change.
    /// </summary>
    public enum BacNetPropertyType : int
    {
        /// <summary>
        /// Every member here carries an explicit number, so inserting one anywhere never shifts the
        /// others. A member added without a number would take the previous member's value plus one.
        /// For example, a bare member placed after acked_transitions would get 1 and silently share
        /// ack_required's id.
        /// </summary>
        acked_transitions = 0,
        ack_required = 1,
        action = 2,
        action_text = 3,
        active_text = 4,
        active_vt_sessions = 5,
        /// <summary>
        /// Members are listed by name rather than number, so numbers do not follow declaration
        /// order.
        /// </summary>
        active_cov_subscriptions = 152,
        /// <summary>
        /// The core ids skip some values, such as 18 and 95. Casting such an int to this type still
        /// succeeds, but Enum.IsDefined returns false for it and ToString returns the digits rather
        /// than a name.
        /// </summary>
        alarm_value = 6,
        alarm_values = 7,
        all = 8,
        all_writes_successful = 9,
        apdu_segment_timeout = 10,
        apdu_timeout = 11,
        application_software_version = 12,
        archive = 13,
        attempted_samples = 124,
        average_value = 125,
        backup_failure_timeout = 153,
        bias = 14,
        buffer_size = 126,
        change_of_state_count = 15,
        change_of_state_time = 16,
        notification_class = 17,
        client_cov_increment = 127,
        configuration_files = 154,
        controlled_variable_reference = 19,
        controlled_variable_units = 20,
        controlled_variable_value = 21,
        cov_increment = 22,
        cov_resubscription_interval = 128,
        current_notify_time = 129,
        database_revision = 155,
        datelist = 23,
        daylight_savings_status = 24,
        deadband = 25,
        derivative_constant = 26,
        derivative_constant_units = 27,
        description = 28,
        description_of_halt = 29,
        device_address_binding = 30,
        device_type = 31,
        direct_reading = 156,
        effective_period = 32,
        elapsed_active_time = 33,
        error_limit = 34,
        event_enable = 35,
        event_state = 36,
        event_time_stamps = 130,
        event_type = 37,
        /// <summary>
        /// Used when configuring alarms.
        /// </summary>
        event_parameters = 83, //added for alarming
        exception_schedule = 38,
        fault_values = 39,
        feedback_value = 40,
        file_access_method = 41,
        file_size = 42,
        file_type = 43,
        firmware_revision = 44,
        high_limit = 45,
        inactive_text = 46,
        in_process = 47,
        instance_of = 48,
        integral_constant = 49,
        integral_constant_units = 50,
        issue_confirmed_notifications = 51,
        last_restore_time = 157,
        life_safety_alarm_values = 166,
        limit_enable = 52,
        list_of_group_members = 53,
        list_of_object_property_references = 54,
        list_of_session_keys = 55,
        local_date = 56,
        local_time = 57,
        location = 58,
        log_buffer = 131,
        log_device_object_property = 132,
        log_enable = 133,
        log_interval = 134,
        low_limit = 59,
        maintenance_required = 158,
        manipulated_variable_reference = 60,
        maximum_output = 61,
        maximum_value = 135,
        maximum_value_timestamp = 149,
        max_apdu_length_accepted = 62,
        max_info_frames = 63,
        max_master = 64,
        max_pres_value = 65,
        max_segments_accepted = 167,
        member_of = 159,
        minimum_off_time = 66,
        minimum_on_time = 67,
        minimum_output = 68,
        minimum_value = 136,
        minimum_value_timestamp = 150,
        min_pres_value = 69,
        mode = 160,
        model_name = 70,
        modification_date = 71,
        notification_threshold = 137,
        notify_type = 72,
        number_of_APDU_retries = 73,
        number_of_states = 74,
        object_identifier = 75,
        object_list = 76,
        object_name = 77,
        object_property_reference = 78,
        object_type = 79,
        operation_expected = 161,
        optional = 80,
        out_of_service = 81,
        output_units = 82,
        polarity = 84,
        dimens_60 = 85,
        previous_notify_time = 138,
        priority = 86,
        priority_array = 87,
        priority_for_writing = 88,
        process_identifier = 89,
        profile_name = 168,
        program_change = 90,
        program_location = 91,
        program_state = 92,
        proportional_constant = 93,
        proportional_constant_units = 94,
        protocol_object_types_supported = 96,
        protocol_revision = 139,
        protocol_services_supported = 97,
        protocol_version = 98,
        read_only = 99,
        reason_for_halt = 100,
        recipient = 101,
        recipient_list = 102,
        records_since_notification = 140,
        record_count = 141,
        reliability = 103,
        relinquish_default = 104,
        required = 105,
        resolution = 106,
        segmentation_supported = 107,
        setpoint = 108,
        setpoint_reference = 109,
        setting = 162,
        silenced = 163,
        start_time = 142,
        state_text = 110,
        /// <summary>
        /// At 174, this is the highest id in the core list. Tool additions start at 512, so no
        /// member here uses the ids in between.
        /// </summary>
        schedule_default = 174,
        status_flags = 111,
        stop_time = 143,
        stop_when_full = 144,
        system_status = 112,
        time_delay = 113,
        time_of_active_time_reset = 114,
        time_of_state_count_reset = 115,
        time_synchronization_recipients = 116,
        total_record_count = 145,
        tracking_value = 164,
        units = 117,
        update_interval = 118,
        utc_offset = 119,
        valid_samples = 146,
        variance_value = 151,
        vendor_identifier = 120,
        vendor_name = 121,
        vt_classes_supported = 122,
        weekly_schedule = 123,
        window_interval = 147,
        window_samples = 148,
        zone_members = 165,


        /// <summary>
        /// Values from 512 upward are tool-specific additions rather than the core list.
        /// </summary>
        plant_reference = 512,

        //added for networkManagement, start here
        network_parameters = 513,

        // ProToCon 2.1 release - added for networkManagement, Channel status
        channel_status = 519,
        //PTC 2.1 added for ChannelBaudRate
        channel_baudrate = 520,
        //for Mod params
        channel1_status = 303,
        /// <summary>
        /// Per-channel Modbus status and baud-rate ids sit in the 303 to 308 range.
        /// </summary>
        channel2_status = 304,
        /// <summary>
        /// These six ids run without gaps from 303, one status and one baud rate for each of three
        /// channels. Code that builds an id from a channel number depends on this spacing staying
        /// as it is.
        /// </summary>
        channel3_status = 305,
        channel1_baudrate = 306,
        channel2_baudrate = 307,
        channel3_baudrate = 308,
        /// <summary>
        /// At 372, this id lies outside both neighbouring groups, below the 512 additions and above
        /// the channel ids.
        /// </summary>
        uniqueID = 372,

        //Profile Level Properties
        download_params = 526,
        /// <summary>
        /// The profile-level group uses 532, 533 and then 536 to 543, so 534 and 535 are not
        /// defined in this group.
        /// </summary>
        phy_point_technical_address = 532,
        sensor_offset = 533,
        mod_analog_sensor_offset_mode = 536,
        mod_analog_sensor_offset_value = 537,
        modbus_or_bacnet_point = 538,
        serial_port_channel_type = 539,
        mod_type_info = 540,
        port_parity = 541,
        word_byte_bit_order = 542,
        port_stopbits = 543,

        //File Download
        file_crc = 564,
        web_file_objects = 565,
        is_proproetary_file = 579,

        //PDA license
        pda_license_info = 599,

        //IFD
        safety_position = 568,

        /// <summary>
        /// The runtime ids 1020 and 1021 fall outside the balancing range of 600 to 630.
        /// </summary>
        open_runtime = 1021,
        /// <summary>
        /// Within this group, 1021 is listed before 1020. Ordering by value has to sort explicitly
        /// rather than rely on declaration order.
        /// </summary>
        close_runtime = 1020,
        device_balance_state = 600,
        k_factor = 601,
        damper_type = 602,
        damper_control_type = 603,
        time_to_open = 604,
        time_to_close = 605,
        duct_area = 606,
        measured_max_airflow = 607,
        measured_min_airflow = 608,
        actual_max_airflow = 609,
        actual_min_airflow = 610,
        zeroed_or_not = 611,
        temp_compensation = 612,
        cur_sensed_airflow = 618,
        onboard_temp = 619,
        damper_man_pos = 620,
        damper_man_flow_pos = 621,
        balancing_type = 622,
        damper_pos = 623,
        clear_balance = 624,
        balancing_method = 613,
        setpoint_single_flow = 614,
        measured_single_flow = 615,
        corrected_k_factor = 616,
        max_sensed = 626,
        min_sensed = 627,
        /// <summary>
        /// These three ids, and racl_cycle_time at 529, appear among the balancing members but fall
        /// outside 600 to 630. A test for balancing ids by range would miss them.
        /// </summary>
        underdrive_repeat_time = 1033,
        underdrive_repeat_count = 1038,
        synchronization = 1037,
        update_balancing_params = 628,
        racl_cycle_time = 529,
        sensed_single_flow = 629,
        zero_calibration = 630,

        //Porting
        fba_status = 572,
        /// <summary>
        /// These upper-case names come from porting work and do not follow the lower-case style of
        /// the rest.
        /// </summary>
        IP_ADDRESS_MODE = 551,  //ipmode port changes
        DLS_FROM_IPC = 552,
        TIME_ZONE_REGIONS = 553,
        DATE_OF_DLS_BINARY = 573,
        /// <summary>
        /// At 800, this is the only member between 704 and 1012.
        /// </summary>
        SPYDER_SECURITY_STRING = 800,
        licensing_status = 549,
        unique_controller_id = 548,
        bootloader1_version = 561,
        bootloader2_version = 562,
        manufacturing_date = 559,
        manufacturing_location = 560,
        mac_address = 557,
        mac_address_for_unitary = 567,

        /// <summary>
        /// Names in this part mix upper-case, PascalCase and lower-case styles. Enum.Parse is
        /// case-sensitive by default, so text matched against these names must use each name's
        /// exact case.
        /// </summary>
        MstpDeviceFilter = 584,
        ApplicationBinaryVersion = 595,
        // Geosys
        parameter_max_value = 1034,
        parameter_min_value = 1035,
        parameter_engg_unit = 1036,
        /// <summary>
        /// At 1012, this id is lower than the three parameter ids listed just above it.
        /// </summary>
        controller_state = 1012,

        WebserverFileName = 643,

        /// <summary>
        /// Master-slave and aggregation settings occupy 1046 to 1054.
        /// </summary>
        participate_in_master_slave=1046,
        /// <summary>
        /// No Flags attribute is shown, and these are consecutive ids rather than bit values.
        /// Combining members with a bitwise OR gives an undefined id, not a set of settings; for
        /// example, 1050 OR 1051 gives 1051.
        /// </summary>
        master_slave_direction=1047,
        aggregation=1048,
        local=1049,
        average=1050,
        sum=1051,
        min=1052,
        max=1053,
        last_win=1054,

        // LOB specific -- start here
        EventInhibit = 354,
        /// <summary>
        /// Listed from 352 onward, so the last three values are out of order.
        /// </summary>
        TransitionEvents = 352,
        /// <summary>
        /// The compiler accepts two members with the same number without warning. A new member
        /// needs an id checked against every group above, including 704, 800 and the ranges beyond
        /// 1000.
        /// </summary>
        RetainOutputPosition = 704,
        // LOB specific -- end here

    }
}
