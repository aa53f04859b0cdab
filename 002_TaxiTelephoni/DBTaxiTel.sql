-- The DBTaxiTel database: staff accounts (users) and customers (moshtarak).
CREATE TABLE users (
    user_id serial PRIMARY KEY,
    user_username text NOT NULL,
    user_password text NOT NULL,
    user_fname text,
    user_lname text,
    user_admin boolean NOT NULL DEFAULT false
);

CREATE TABLE moshtarak (
    moshtarak_id serial PRIMARY KEY,
    moshtarak_fname text,
    moshtarak_lname text,
    moshtarak_tel text,
    moshtarak_address text
);

-- The first account to log in with; change its password once in.
INSERT INTO users (user_username, user_password, user_fname, user_lname, user_admin)
VALUES ('admin', 'admin', 'Admin', '', true);
