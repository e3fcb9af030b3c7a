-- The caldevo database on PostgreSQL: tables, the functions that stand for the stored procedures, and a small seed.

CREATE TABLE client (
    clientid   serial PRIMARY KEY,
    clientcode varchar(20) NOT NULL UNIQUE,
    clientname varchar(100)
);

CREATE TABLE users (
    userid       serial PRIMARY KEY,
    clientid     integer NOT NULL REFERENCES client,
    loginid      varchar(50) NOT NULL,
    userpassword varchar(50) NOT NULL
);

CREATE TABLE user_function (
    userid     integer NOT NULL REFERENCES users,
    functionid varchar(50) NOT NULL,
    PRIMARY KEY (userid, functionid)
);

CREATE TABLE room (
    propertyid    varchar(20) NOT NULL,
    roomno        varchar(10) NOT NULL,
    stationno     varchar(20),
    roomstatus    varchar(20),
    maidstatus    varchar(20),
    dndstatus     varchar(20),
    unreadcount   integer NOT NULL DEFAULT 0,
    readcount     integer NOT NULL DEFAULT 0,
    urgentcount   integer NOT NULL DEFAULT 0,
    movieaccess   varchar(20),
    billingaccess varchar(20),
    gameaccess    varchar(20),
    PRIMARY KEY (propertyid, roomno)
);

CREATE TABLE folio_item (
    folioitemid serial PRIMARY KEY,
    propertyid  varchar(20) NOT NULL,
    roomno      varchar(10) NOT NULL,
    accountno   varchar(20),
    amount      numeric(12, 2) NOT NULL,
    description varchar(200),
    revenuecode varchar(20),
    eventname   varchar(50) NOT NULL,
    postedat    timestamp NOT NULL DEFAULT now()
);

CREATE TABLE pbx_event (
    eventid    serial PRIMARY KEY,
    propertyid varchar(20),
    eventname  varchar(50) NOT NULL,
    tranid     integer,
    sequenceno integer,
    details    text,
    receivedat timestamp NOT NULL DEFAULT now()
);

CREATE TABLE reservation (
    confirmationno serial PRIMARY KEY,
    propertyid     varchar(20),
    firstname      varchar(50),
    lastname       varchar(50),
    arrivaldate    date,
    departuredate  date
);

-- Log-in

CREATE FUNCTION get_user_client_exists(p_clientcode text, p_loginid text, p_userpassword text)
RETURNS TABLE (userid integer, clientid integer) LANGUAGE sql AS $$
    SELECT u.userid, u.clientid FROM users u JOIN client c ON c.clientid = u.clientid
    WHERE c.clientcode = p_clientcode AND u.loginid = p_loginid AND u.userpassword = p_userpassword
$$;

CREATE FUNCTION get_client_details(p_clientid integer) RETURNS SETOF client LANGUAGE sql AS $$
    SELECT * FROM client WHERE clientid = p_clientid
$$;

CREATE FUNCTION get_user_functions(p_userid integer) RETURNS TABLE (functionid varchar) LANGUAGE sql AS $$
    SELECT f.functionid FROM user_function f WHERE f.userid = p_userid
$$;

-- PBX interface: each function returns 0 when done, 1 when the room or station is not known.

CREATE FUNCTION pbx_event_add(p_propertyid text, p_eventname text, p_tranid integer, p_sequenceno integer, p_details text)
RETURNS integer LANGUAGE sql AS $$
    INSERT INTO pbx_event (propertyid, eventname, tranid, sequenceno, details)
    VALUES (p_propertyid, p_eventname, p_tranid, p_sequenceno, p_details);
    SELECT 0;
$$;

CREATE FUNCTION pbx_room_status(p_propertyid text, p_roomno text, p_status text) RETURNS integer LANGUAGE plpgsql AS $$
BEGIN
    UPDATE room SET roomstatus = p_status WHERE propertyid = p_propertyid AND roomno = p_roomno;
    RETURN CASE WHEN FOUND THEN 0 ELSE 1 END;
END $$;

CREATE FUNCTION pbx_maid_code(p_propertyid text, p_stationno text, p_status text) RETURNS integer LANGUAGE plpgsql AS $$
BEGIN
    UPDATE room SET maidstatus = p_status WHERE propertyid = p_propertyid AND stationno = p_stationno;
    RETURN CASE WHEN FOUND THEN 0 ELSE 1 END;
END $$;

CREATE FUNCTION pbx_dnd(p_propertyid text, p_roomno text, p_status text) RETURNS integer LANGUAGE plpgsql AS $$
BEGIN
    UPDATE room SET dndstatus = p_status WHERE propertyid = p_propertyid AND roomno = p_roomno;
    RETURN CASE WHEN FOUND THEN 0 ELSE 1 END;
END $$;

CREATE FUNCTION pbx_message_count(p_propertyid text, p_roomno text, p_unread integer, p_read integer, p_urgent integer)
RETURNS integer LANGUAGE plpgsql AS $$
BEGIN
    UPDATE room SET unreadcount = p_unread, readcount = p_read, urgentcount = p_urgent
    WHERE propertyid = p_propertyid AND roomno = p_roomno;
    RETURN CASE WHEN FOUND THEN 0 ELSE 1 END;
END $$;

CREATE FUNCTION pbx_restrict_movie(p_propertyid text, p_roomno text, p_movie text, p_billing text, p_game text)
RETURNS integer LANGUAGE plpgsql AS $$
BEGIN
    UPDATE room SET movieaccess = p_movie, billingaccess = p_billing, gameaccess = p_game
    WHERE propertyid = p_propertyid AND roomno = p_roomno;
    RETURN CASE WHEN FOUND THEN 0 ELSE 1 END;
END $$;

-- A folio item on the room of that number, or of that station where no number is given.
CREATE FUNCTION pbx_post(p_propertyid text, p_roomno text, p_stationno text, p_accountno text, p_amount double precision,
    p_description text, p_revenuecode text, p_eventname text) RETURNS integer LANGUAGE plpgsql AS $$
BEGIN
    INSERT INTO folio_item (propertyid, roomno, accountno, amount, description, revenuecode, eventname)
    SELECT r.propertyid, r.roomno, p_accountno, p_amount, p_description, p_revenuecode, p_eventname
    FROM room r WHERE r.propertyid = p_propertyid AND (r.roomno = p_roomno OR r.stationno = p_stationno);
    RETURN CASE WHEN FOUND THEN 0 ELSE 1 END;
END $$;

-- CRS: stores a reservation and returns its confirmation number.

CREATE FUNCTION crs_reservation_add(p_propertyid text, p_firstname text, p_lastname text, p_arrivaldate timestamp,
    p_departuredate timestamp) RETURNS integer LANGUAGE sql AS $$
    INSERT INTO reservation (propertyid, firstname, lastname, arrivaldate, departuredate)
    VALUES (p_propertyid, p_firstname, p_lastname, p_arrivaldate, p_departuredate)
    RETURNING confirmationno;
$$;

-- Seed. The passwords are innUtils.cryptography.Encrypt(password, key of innPBXWebService/appKeyFile.xml):
-- pbxlink / link2026 holds fncComtrolInterface; frontdesk / desk2026 does not.

INSERT INTO client (clientcode, clientname) VALUES ('HOTEL1', 'Harbour Hotel');
INSERT INTO users (clientid, loginid, userpassword) VALUES
    (1, 'pbxlink', 'JtVAjQdQJJDTCw5Ro12sZQ=='),
    (1, 'frontdesk', '12w25iazJe7TCw5Ro12sZQ==');
INSERT INTO user_function (userid, functionid) VALUES (1, 'fncComtrolInterface'), (2, 'fncFrontDesk');
INSERT INTO room (propertyid, roomno, stationno, roomstatus, maidstatus, dndstatus) VALUES
    ('P1', '101', '2101', 'VACANT', 'CLEAN', 'OFF'),
    ('P1', '102', '2102', 'VACANT', 'CLEAN', 'OFF');
