-- Tables of Quadato.Core.DataBase, as Mappings.hbm.xml maps them (PostgreSQL).
create table cable_info (
    id serial primary key,
    article_number text
);

create table plug_ending (
    id serial primary key,
    ending_type integer not null,
    plug_article_number text
);

-- Which terminal of the plug carries which wire of the cable.
create table pin_pole_wire_assignment (
    id_plug_ending integer not null references plug_ending,
    position integer not null,
    terminal_name text not null,
    wire_number integer not null,
    primary key (id_plug_ending, position)
);

create table plug_bridge (
    id_plug_ending integer not null references plug_ending,
    position integer not null,
    first_terminal_name text not null,
    second_terminal_name text not null,
    primary key (id_plug_ending, position)
);

create table plug_configuration (
    id serial primary key,
    description text,
    material_number text,
    cable_length double precision not null,
    id_cable_info integer references cable_info,
    id_left_ending integer references plug_ending,
    id_right_ending integer references plug_ending
);

create table p8addin_user (
    id_user serial primary key,
    user_id_for_ws uuid not null unique default gen_random_uuid(),
    is_validated boolean not null default false
);

create table p8addin_session (
    id_session serial primary key,
    session_id_for_ws uuid not null unique default gen_random_uuid(),
    id_user integer not null references p8addin_user,
    is_validated boolean not null default false,
    is_expired boolean not null default false
);

create table p8addin_plug_configuration (
    id integer primary key references plug_configuration,
    id_user integer not null references p8addin_user,
    id_for_user text not null,
    is_p8_generated boolean not null default false,
    time_file_generated timestamp,
    time_file_last_downloaded timestamp,
    download_count integer not null default 0
);
